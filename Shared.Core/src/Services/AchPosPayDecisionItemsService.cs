using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using Shared.Core.Models.Security;
using Shared.Core.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    /// <summary>
    /// Lists, searches and decides (pay or return) pending ACH positive pay items, optionally
    /// reporting the result through the layout manager's toast.
    /// </summary>
    public class AchPosPayDecisionItemsService : IAchPosPayDecisionItemsService
    {
        private readonly ISession _session;
        private readonly ILayoutManager _layoutManager;

        /// <summary>
        /// AchPosPayDecisionItemsService constructor, allow to instantiate AchPosPayDecisionItemsService instance.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="layoutManager"></param>
        public AchPosPayDecisionItemsService(ISession session, ILayoutManager layoutManager)
        {
            _session = session;
            _layoutManager = layoutManager;
        }


        /// <summary>
        /// Get a list of AchPosPayDecisionItem from the API.
        /// </summary>
        /// <param name="pager"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayDecisionItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<Pager<AchPosPayDecisionItem>> GetItemsListAsync(DetailedPagerInfo pager)
        {
            // The pager goes in the query string, so each call asks for the page it describes.
            return (await _session.SendRestApiRequestAsync<Pager<AchPosPayDecisionItem>>(string.Format(Urls.AchPosPayDecisionItemsList + "?{0}", pager.ToQueryString()), HttpMethod.Get)).Item2;
        }


        /// <summary>
        /// Search for AchPosPayDecisionItem from the API.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayDecisionItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<Pager<AchPosPayDecisionItem>> SearchItemsListAsync(SearchModel<AchPosPayDecisionItem, AchPosPayDecisionItemFilter> model)
        {
            // Filter and paging travel in the POST body rather than in the query string.
            return (await _session.SendRestApiRequestAsync<Pager<AchPosPayDecisionItem>>(Urls.AchPosPayDecisionItemsListSearch, HttpMethod.Post, model)).Item2;
        }


        /// <summary>
        /// Pay an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayDecisionItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayDecisionItem> PayItemAsync(AchPosPayDecisionItem item)
        {
            // Plain overload that pays without a toast or callback.
            return PayItemAsync(item, false, null);
        }


        /// <summary>
        /// Pay an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayDecisionItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayDecisionItem> PayItemAsync(AchPosPayDecisionItem item, bool displayToast, Action<AchPosPayDecisionItem> callback = null)
        {
            // With a null item the null-conditional gives a null key, which string.Format writes
            // as an empty string, so the request still goes out with an empty key segment.
            Tuple<MobileResponse, AchPosPayDecisionItem> response = await _session.SendRestApiRequestAsync<AchPosPayDecisionItem>(string.Format(Urls.AchPosPayDecisionItemsPay, item?.Key), HttpMethod.Post);

            // The toast handler receives the whole response so it can tell success from failure;
            // the callback is only reached through it.
            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Strings.ItemPaidSuccess, response, callback);
            }

            // The updated item is returned whether or not a toast was shown.
            return response.Item2;
        }


        /// <summary>
        /// Return an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="returnReason"></param>
        /// <returns>
        /// A task whose result is an AchPosPayDecisionItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayDecisionItem> ReturnItemAsync(AchPosPayDecisionItem item, ReturnReason returnReason)
        {
            // Plain overload that returns the item without a toast or callback.
            return ReturnItemAsync(item, returnReason, false, null);
        }


        /// <summary>
        /// Return an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="returnReason"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayDecisionItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayDecisionItem> ReturnItemAsync(AchPosPayDecisionItem item, ReturnReason returnReason, bool displayToast, Action<AchPosPayDecisionItem> callback = null)
        {
            // The reason key goes into the URL and the whole reason object goes in the body, so
            // both must describe the same reason.
            Tuple<MobileResponse, AchPosPayDecisionItem> response = await _session.SendRestApiRequestAsync<AchPosPayDecisionItem>(string.Format(Urls.AchPosPayDecisionItemsReturn, item?.Key, returnReason?.Key), HttpMethod.Post, returnReason);

            if (displayToast)
            {
                // Same toast flow as paying, using the returned-item message.
                _layoutManager.HandleActionedItemResponseToast(Strings.ItemReturnedSuccess, response, callback);
            }

            return response.Item2;
        }


        /// <summary>
        /// Get the list of available return reasons.
        /// </summary>
        /// <returns>
        /// A task whose result is a List of ReturnReason instances.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<List<ReturnReason>> GetItemReturnReasonsAsync()
        {
            // The reasons returned here are what callers offer to the user when returning an item.
            return (await _session.SendRestApiRequestAsync<List<ReturnReason>>(Urls.AchPosPayReturnReasonsList, HttpMethod.Get)).Item2;
        }

        /// <summary>
        /// Get an available item.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>
        /// A task whose result is a item instance.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayDecisionItem> GetItemAsync(string key)
        {
            // The key is inserted into the route template as given.
            return (await _session.SendRestApiRequestAsync<AchPosPayDecisionItem>(string.Format(Urls.AchPosPayDecisionItemsGetItem, key), HttpMethod.Get)).Item2;
        }

        /// <summary>
        /// Get a list of items for master deail layout from the API.
        /// </summary>
        /// <param name="pager"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayDecisionItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<Pager<AchPosPayDecisionItem>> GetMasterDetailItemsListAsync(DetailedPagerInfo pager)
        {
            // Master-detail layouts use the same list request as the plain list view.
            return GetItemsListAsync(pager);
        }

        /// <summary>
        /// Search for master detail items from the API.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayDecisionItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<Pager<AchPosPayDecisionItem>> SearchMasterDetailItemsListAsync(SearchModel<AchPosPayDecisionItem, AchPosPayDecisionItemFilter> model)
        {
            // Master-detail search is the same request as the plain search.
            return SearchItemsListAsync(model);
        }
    }
}
