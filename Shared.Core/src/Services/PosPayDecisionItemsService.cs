/*
 * Wraps the session's REST calls for PosPay decision items: paging and searching the item list,
 * fetching one item by key, paying or returning an item, and loading the return reasons a return
 * needs. Each call goes through the shared ISession and hands back the deserialized payload,
 * ignoring the first element of the tuple the session returns. Pay and return can also pass the
 * full response tuple to the layout manager to show a success toast and run a caller callback. The
 * master-detail list methods reuse the plain list and search calls unchanged.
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
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Shared.Core.Services;
using System;
using Tuple = System.Tuple;

namespace Shared.Core.Services
{
	public class PosPayDecisionItemsService : IPosPayDecisionItemsService
	{
		private readonly ISession _session;
		private readonly ILayoutManager _layoutManager;

		public PosPayDecisionItemsService(ISession session, ILayoutManager layoutManager)
		{
			_session = session;
            _layoutManager = layoutManager;
        }


		/// <summary>
		/// The pager goes in the query string of the list URL, so the server returns the page it
		/// describes.
		/// </summary>
		public async Task<Pager<PosPayDecisionItem>> GetItemsListAsync(DetailedPagerInfo pager)
		{
			var (_, response) = await _session.SendRestApiRequestAsync<Pager<PosPayDecisionItem>>(string.Format(Urls.PosPayDecisionItemsList + "?{0}", pager.ToQueryString()), HttpMethod.Get);

			return response;
		}

		public async Task<Pager<PosPayDecisionItem>> SearchItemsListAsync(SearchModel<PosPayDecisionItem, PosPayDecisionItemFilter> model)
		{
			// The search model travels as the POST body rather than in the URL, unlike the paged
			// list request.
			var (_, response) = await _session.SendRestApiRequestAsync<Pager<PosPayDecisionItem>>(Urls.PosPayDecisionItemsListSearch, HttpMethod.Post, model);

			return response;
		}

		/// <summary>
		/// The short overload never shows a toast and passes no callback.
		/// </summary>
		public Task<PosPayDecisionItem> PayItemAsync(PosPayDecisionItem item)
        {
            return PayItemAsync(item, false);
        }

        public async Task<PosPayDecisionItem> PayItemAsync(PosPayDecisionItem item, bool displayToast, Action<PosPayDecisionItem> callback = null)
        {
            // item?.Key keeps a null item from throwing here; string.Format then writes an empty
            // key into the URL.
            var response = await _session.SendRestApiRequestAsync<PosPayDecisionItem>(
                    string.Format(Urls.PosPayDecisionItemsPay, item?.Key), 
                    HttpMethod.Post);

            if (displayToast)
            {
                // The layout manager receives the whole response tuple and the optional callback,
                // not only the returned item.
                _layoutManager.HandleActionedItemResponseToast(Strings.ItemPaidSuccess, response, callback);
            }

            return response.Item2;
        }

		/// <summary>
		/// The short overload never shows a toast and passes no callback.
		/// </summary>
		public Task<PosPayDecisionItem> ReturnItemAsync(PosPayDecisionItem item, ReturnReason returnReason)
        {
            return ReturnItemAsync(item, returnReason, false);
        }

        public async Task<PosPayDecisionItem> ReturnItemAsync(PosPayDecisionItem item, ReturnReason returnReason, bool displayToast, Action<PosPayDecisionItem> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayDecisionItem>(
                    string.Format(Urls.PosPayDecisionItemsReturn, item?.Key, returnReason?.Key), 
                    HttpMethod.Post, 
                    returnReason);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Strings.ItemReturnedSuccess, response, callback);
            }

            return response.Item2;
        }

        public async Task<List<ReturnReason>> GetItemReturnReasonsAsync()
        {
            var (_, response) = await _session.SendRestApiRequestAsync<List<ReturnReason>>(Urls.PosPayReturnReasonsList, HttpMethod.Get);

            return response;
        }

		public async Task<PosPayDecisionItem> GetItemAsync(string key)
		{
			var (_, response) = await _session.SendRestApiRequestAsync<PosPayDecisionItem>(string.Format(Urls.PosPayDecisionItemsGetItem, key), HttpMethod.Get);

			return response;
		}

		/// <summary>
		/// This sends the same request as GetItemsListAsync; there is no separate master-detail
		/// endpoint.
		/// </summary>
		public Task<Pager<PosPayDecisionItem>> GetMasterDetailItemsListAsync(DetailedPagerInfo pager)
		{
			return GetItemsListAsync(pager);
		}

		/// <summary>
		/// This sends the same request as SearchItemsListAsync.
		/// </summary>
		public Task<Pager<PosPayDecisionItem>> SearchMasterDetailItemsListAsync(SearchModel<PosPayDecisionItem, PosPayDecisionItemFilter> model)
		{
			return SearchItemsListAsync(model);
		}
	}
}
