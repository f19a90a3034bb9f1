/*
 * Fetches the daily summary with one GET to the summary list URL through the injected session and
 * returns Item2 of the response.
 */
using System.Threading.Tasks;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Resources;

namespace Shared.Core.Services {
	public class DailySummaryService : IDailySummaryService  {
		readonly ISession _session;

		public DailySummaryService(ISession session)
			=> _session = session;

		public async Task<DailySummary> GetItemsAsync() {
			var response = await _session.SendRestApiRequestAsync<DailySummary>(Urls.DailySummaryList, HttpMethod.Get);
			return response.Item2;
		}
	}
}
