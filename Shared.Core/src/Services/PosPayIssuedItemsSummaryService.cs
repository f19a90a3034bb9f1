/*
 * Reads issued-item summaries from the server one page at a time, either with the pager put into
 * the URL or by posting a search model. It returns the page from the session's response pair and
 * drops the server status. The master-detail methods forward to these two calls unchanged.
 */
using Shared.Core.Common;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using static Shared.Core.Models.DeviceSettings;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;
using Shared.Core.Service.Request;
using Shared.Core.Service.Response;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Shared.Core.Services;
using System;
using Tuple = System.Tuple;

namespace Shared.Core.Services
{
	/// <summary>
	/// Read-only client for issued-item summaries. It needs no layout manager because it shows no
	/// toasts.
	/// </summary>
	public class PosPayIssuedItemsSummaryService : IPosPayIssuedItemsSummaryService
	{
		/// <summary>
		/// This is the only dependency. With no layout manager, nothing here reports a failure to
		/// the user.
		/// </summary>
		private readonly ISession _session;
		
		public PosPayIssuedItemsSummaryService(ISession session)
		{
			_session = session;
		}

		public async Task<Pager<PosPayIssuedItemSummary>> GetItemsSummaryListAsync(DetailedPagerInfo pager)
		{
		    // Paging goes into the query string, unlike the decision item list, so pager must not
		    // be null.
		    var url = string.Format(Urls.PosPayIssuedItemsSummaryList, pager.ToQueryString());

			// The status half of the response pair is discarded, so a failed request shows up only
			// in the returned page, which may be null.
			var (_, response) = await _session.SendRestApiRequestAsync<Pager<PosPayIssuedItemSummary>>(url, HttpMethod.Get);

			return response;
		}

		/// <summary>
		/// The search model travels as the POST body, so its contents go to the server in the body
		/// rather than in the URL.
		/// </summary>
		public async Task<Pager<PosPayIssuedItemSummary>> SearchItemsSummaryListAsync(SearchModel<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter> model)
		{
			var (_, response) = await _session.SendRestApiRequestAsync<Pager<PosPayIssuedItemSummary>>(Urls.PosPayIssuedItemsSummaryListSearch, HttpMethod.Post, model);

			return response;
		}

		public Task<Pager<PosPayIssuedItemSummary>> GetMasterDetailItemsListAsync(DetailedPagerInfo pager)
		{
			return GetItemsSummaryListAsync(pager);
		}

		public Task<Pager<PosPayIssuedItemSummary>> SearchMasterDetailItemsListAsync(SearchModel<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter> model)
		{
			return SearchItemsSummaryListAsync(model);
		}
	}
}
