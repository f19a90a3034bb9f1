using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using System;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    /// <summary>
    /// Creates, edits, deletes, restores, approves and rejects pre-authorised ACH items, and lists
    /// and searches them.
    /// </summary>
    public class AchPosPayPreAuthService : IAchPosPayPreAuthService
    {
        private readonly ISession _session;
        private readonly ILayoutManager _layoutManager;

        /// <summary>
        /// AchPosPayPreAuthService constructor, allowing to instantiate AchPosPayPreAuthService instance.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="layoutManager"></param>
        public AchPosPayPreAuthService(ISession session, ILayoutManager layoutManager)
        {
            _session = session;
            _layoutManager = layoutManager;
        }


        /// <summary>
        /// Create an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> CreateItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null)
        {
            // The whole item is posted as the body; the server's copy with assigned values is what
            // comes back.
            Tuple<MobileResponse, AchPosPayPreAuthItem> response = await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(Resources.Urls.AchPosPayPreAuthItemsCreate, HttpMethod.Post, item);

            // The toast is only shown when asked for; the response is returned either way.
            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemCreatedSuccess, response, callback);
            }

            return response.Item2;
        }


        /// <summary>
        /// Create an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> CreateItemAsync(AchPosPayPreAuthItem item)
        {
            // Plain overload with no toast or callback.
            return CreateItemAsync(item, false, null);
        }


        /// <summary>
        /// Undelete an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> UnDeleteItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null)
        {
            // Restores a deleted item by posting to its key, with no request body.
            Tuple<MobileResponse, AchPosPayPreAuthItem> response = await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(string.Format(Resources.Urls.AchPosPayPreAuthItemsUndelete, item?.Key), HttpMethod.Post);
            if (displayToast)
            { 
                // Shows the undeleted message on success and passes the callback along.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemUndeletedSuccess, response, callback); 
            }

            return response.Item2;
        }


        /// <summary>
        /// Undelete an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> UnDeleteItemAsync(AchPosPayPreAuthItem item)
        {
            // Plain overload with no toast or callback.
            return UnDeleteItemAsync(item, false, null);
        }


        /// <summary>
        /// Delete an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> DeleteItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null)
        {
            // Uses HTTP DELETE, and the body may still carry the updated item.
            Tuple<MobileResponse, AchPosPayPreAuthItem> response = await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(string.Format(Resources.Urls.AchPosPayPreAuthItemsDelete, item?.Key), HttpMethod.Delete);

            if (displayToast)
            {
                // Shows the deleted message on success and passes the callback along.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemDeletedSuccess, response, callback);
            }

            return response.Item2;
        }


        /// <summary>
        /// Delete an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> DeleteItemAsync(AchPosPayPreAuthItem item)
        {
            // Plain overload with no toast or callback.
            return DeleteItemAsync(item, false, null);
        }


        /// <summary>
        /// Edit an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> EditItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null)
        {
            // Uses PUT with the key in the route and the full item in the body, so the key must
            // match the item being sent.
            Tuple<MobileResponse, AchPosPayPreAuthItem> response = await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(string.Format(Resources.Urls.AchPosPayPreAuthItemsEdit, item?.Key), HttpMethod.Put, item);

            if (displayToast)
            {
                // Shows the edited message on success and passes the callback along.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemEditedSuccess, response, callback);
            }

            return response.Item2;
        }


        /// <summary>
        /// Edit an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> EditItemAsync(AchPosPayPreAuthItem item)
        {
            // Plain overload with no toast or callback.
            return EditItemAsync(item, false, null);
        }


        /// <summary>
        /// Approve an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> ApproveItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null)
        {
            // Approval posts only the key; no local edits to the item are sent.
            Tuple<MobileResponse, AchPosPayPreAuthItem> response = await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(string.Format(Resources.Urls.AchPosPayPreAuthItemsApprove, item?.Key), HttpMethod.Post);

            if (displayToast)
            {
                // Shows the approved message on success and passes the callback along.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemApprovedSuccess, response, callback);
            }

            return response.Item2;
        }


        /// <summary>
        /// Approve an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> ApproveItemAsync(AchPosPayPreAuthItem item)
        {
            // Plain overload with no toast or callback.
            return ApproveItemAsync(item, false, null);
        }


        /// <summary>
        /// Reject an item.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="displayToast"></param>
        /// <param name="callback"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> RejectItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null)
        {
            // Rejection posts only the key, in the same way as approval.
            Tuple<MobileResponse, AchPosPayPreAuthItem> response = await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(string.Format(Resources.Urls.AchPosPayPreAuthItemsReject, item?.Key), HttpMethod.Post);

            if (displayToast)
            {
                // Shows the rejected message on success and passes the callback along.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemRejectedSuccess, response, callback);
            }

            return response.Item2;
        }


        /// <summary>
        /// Reject an item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task whose result is an AchPosPayPreAuthItem instance with updated values.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> RejectItemAsync(AchPosPayPreAuthItem item)
        {
            // Plain overload with no toast or callback.
            return RejectItemAsync(item, false, null);
        }


        /// <summary>
        /// Get an item from the API.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// A task eventually containing the item corresponding to the specified item.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<AchPosPayPreAuthItem> GetItemAsync(AchPosPayPreAuthItem item)
        {
           // A null item leads to a request with a null key rather than an exception here.
           return GetItemAsync(item?.Key);
        }

        /// <summary>
        /// Get an item from the API.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>
        /// A task eventually containing the item corresponding to the specified item.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayPreAuthItem> GetItemAsync(string key)
        {
            // The key is inserted into the route template as given.
            return (await _session.SendRestApiRequestAsync<AchPosPayPreAuthItem>(string.Format(Resources.Urls.AchPosPayPreAuthItemsGetItem, key), HttpMethod.Get)).Item2;
        }

        /// <summary>
        /// Get a list of AchPosPayPreAuthItem from the API.
        /// </summary>
        /// <param name="pager"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayPreAuthItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<Pager<AchPosPayPreAuthItem>> GetItemsListAsync(DetailedPagerInfo pager)
        {
            // Unlike the decision items list, paging here goes into the query string, so pager
            // must not be null.
            string route = string.Format(Resources.Urls.AchPosPayPreAuthItemsList, pager.ToQueryString());
            return (await _session.SendRestApiRequestAsync<Pager<AchPosPayPreAuthItem>>(route, HttpMethod.Get)).Item2;
        }


        /// <summary>
        /// Search for AchPosPayPreAuthItem from the API.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayPreAuthItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<Pager<AchPosPayPreAuthItem>> SearchItemsListAsync(SearchModel<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter> model)
        {
            // When the filter requires accounts but none are chosen, null is returned and no
            // request is made; callers must treat null as no results.
            if (model != null && model.Filter != null && model.Filter.RequireAccountFilter)
            {
                if (model.Filter.AccountKeys == null || model.Filter.AccountKeys.Count == 0)
                {
                    return null;
                }
            }
            // A null model, or a filter that does not require accounts, is posted as it is.
            return (await _session.SendRestApiRequestAsync<Pager<AchPosPayPreAuthItem>>(Resources.Urls.AchPosPayPreAuthItemsListSearch, HttpMethod.Post, model)).Item2;
        }


        /// <summary>
        /// Get a list of master detail items from the API.
        /// </summary>
        /// <param name="pager"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayPreAuthItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<Pager<AchPosPayPreAuthItem>> GetMasterDetailItemsListAsync(DetailedPagerInfo pager)
        {
            // Master-detail layouts use the same paged list request.
            return GetItemsListAsync(pager);
        }

        /// <summary>
        /// Search for master detail items from the API.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// A task whose result is a Pager instance containing a list of AchPosPayPreAuthItem.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public Task<Pager<AchPosPayPreAuthItem>> SearchMasterDetailItemsListAsync(SearchModel<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter> model)
        {
            // Master-detail search goes through the same account filter check.
            return SearchItemsListAsync(model);
        }
    }
}
