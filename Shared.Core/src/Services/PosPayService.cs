/*
 * Fetches PosPay status and initial list data through the shared session, each as a single GET
 * whose payload is returned while the first tuple element is ignored.
 */
using Shared.Core.Common;
using Shared.Core.Extensions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Shared.Core.Services;
using System;
using Tuple = System.Tuple;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Resources;
using Shared.Core.Models.Common;
using Shared.Core.Service.Request;
using Shared.Core.Service.Response;

namespace Shared.Core.Services
{
	public class PosPayService : IPosPayService
	{
		private readonly ISession _session;
		
		public PosPayService(ISession session)
		{
			_session = session;
		}

		public async Task<PosPayStatus> GetStatusAsync()
		{
			var (_, response) = await _session.SendRestApiRequestAsync<PosPayStatus>(Urls.PosPayStatus, HttpMethod.Get);

			return response;
		}

		public async Task<PosPayInitialData> GetInitialDataAsync(ListInitialDataConfig model)
		{
			// The config model is passed as the request argument even though the method is GET;
			// how it is sent is left to ISession.
			var (_, response) = await _session.SendRestApiRequestAsync<PosPayInitialData>(Urls.PosPayInitialData, HttpMethod.Get, model);
			
			return response;
		}
	}
}
