/*
 * Wraps the session's REST calls for return items, so callers receive only the deserialized
 * payload. Paged lists go out as GET requests with the pager encoded as a query string, searches
 * go out as POST requests carrying the search model, and single items are fetched by key. Every
 * call discards the first tuple element returned by the session and returns the second. The
 * master-detail methods reuse the plain list and search calls.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using Shared.Core.Resources;
using HttpMethod = Shared.Core.Models.HttpMethod;

namespace Shared.Core.Services
{
    public class ReturnItemsService : IReturnItemsService
    {
        private readonly ISession _session;

        public ReturnItemsService(ISession session)
        {
            _session = session;
        }

        public async Task<Pager<ReturnItem>> GetItemsListAsync(DetailedPagerInfo pager)
        {
            var uri = string.Format(Urls.ReturnItemsList, pager.ToQueryString());
            var (_, result) = await _session.SendRestApiRequestAsync<Pager<ReturnItem>>(uri, HttpMethod.Get);

            return result;
        }

        public async Task<Pager<ReturnItem>> SearchItemsListAsync(SearchModel<ReturnItem, ReturnItemFilter> model)
        {
            var (_, result) = await _session.SendRestApiRequestAsync<Pager<ReturnItem>>(Urls.ReturnItemsListSearch,
                HttpMethod.Post, model);

            return result;
        }

        public async Task<ReturnItem> GetItemAsync(ReturnItem item)
        {
            // If item is null, item?.Key is null and string.Format inserts an empty string, so the
            // request still goes out with an empty key segment.
            var (_, result) = await _session.SendRestApiRequestAsync<ReturnItem>(
                string.Format(Urls.ReturnItemsGetItem, item?.Key), HttpMethod.Get);
            return result;
        }

        public async Task<ReturnItemsInitialData> GetInitialDataAsync(ListInitialDataConfig model)
        {
            // The config model is handed to the session along with a GET, unlike the list call,
            // which folds its parameters into the URI.
            var (_, result) = await _session.SendRestApiRequestAsync<ReturnItemsInitialData>(Urls.ReturnItemsInitialData, HttpMethod.Get, model);
            return result;
        }
        /// <summary>
        /// Master-detail views share the same endpoints as the plain list and search, with no
        /// separate URL.
        /// </summary>
        public Task<Pager<ReturnItem>> GetMasterDetailItemsListAsync(DetailedPagerInfo pager) => GetItemsListAsync(pager);

        public Task<Pager<ReturnItem>> SearchMasterDetailItemsListAsync(SearchModel<ReturnItem, ReturnItemFilter> model) => SearchItemsListAsync(model);
    }
}
