/*
 * Wraps the server's endpoints for single issued checks. Create and edit send the item as the
 * request body. Delete, reject, cancel, approve and remove send only the item key in the URL. The
 * read resolves to null on any failure. Each action awaits the shared session, may hand the full
 * response pair and the callback to the layout manager for a toast, and returns the item from that
 * pair. Every action has a short overload that passes false for the toast, so its callback is
 * never used.
 */
namespace Shared.Core.Services
{
    using Extensions;
    using Interfaces;
    using Models;
    using System;
    using System.Threading.Tasks;
    using Tuple = System.Tuple;

    /// <summary>
    /// Client for single issued checks. The actions follow the same pattern as the batch service:
    /// the key goes in the URL, and the server's copy of the item is returned.
    /// </summary>
    public class PosPayIssuedItemsService : IPosPayIssuedItemsService
    {
        /// <summary>
        /// Each method sends exactly one request through this session.
        /// </summary>
        private readonly ISession _session;
        /// <summary>
        /// Touched only inside the displayToast branches, once the request has completed.
        /// </summary>
        private readonly ILayoutManager _layoutManager;

        public PosPayIssuedItemsService(ISession session, ILayoutManager layoutManager)
        {
            _session = session;
            _layoutManager = layoutManager;
        }

        /// <summary>
        /// Delete uses the DELETE verb with the key in the URL and no body. A null item still sends
        /// a request, with an empty key.
        /// </summary>
        public async Task<PosPayIssuedItem> DeleteItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                    string.Format(Resources.Urls.PosPayIssuedItemsDelete, item?.Key),
                    HttpMethod.Delete);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemDeletedSuccess, response, callback);
            }

            // This returns whatever item the server sent back, which may be null. The status in
            // the first element of the pair is dropped, so the caller sees only the item.
            return response.Item2;
        }

        /// <summary>
        /// This overload sends no toast, so no callback is ever run for this delete.
        /// </summary>
        public Task<PosPayIssuedItem> DeleteItemAsync(PosPayIssuedItem item)
        {
            return DeleteItemAsync(item, false);
        }

        /// <summary>
        /// Edit sends the whole item as the body of a PUT, so every field the caller holds
        /// overwrites the server copy.
        /// </summary>
        public async Task<PosPayIssuedItem> EditItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            // The item is used twice, for the key in the URL and as the body, so the key and the
            // fields sent always come from the same object.
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                    string.Format(Resources.Urls.PosPayIssuedItemsEdit, item?.Key), 
                    HttpMethod.Put, 
                    item);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemEditedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItem> EditItemAsync(PosPayIssuedItem item)
        {
            return EditItemAsync(item, false);
        }

        /// <summary>
        /// The request runs on a thread-pool task. The result is null when the server reports an
        /// error or returns no item, or when the request throws.
        /// </summary>
        public Task<PosPayIssuedItem> GetItemAsync(string key)
        {
            // The background task below completes this. Every branch sets a result, so awaiting
            // the returned task gives null for a failed request instead of throwing.
            TaskCompletionSource<PosPayIssuedItem> taskComplete = new TaskCompletionSource<PosPayIssuedItem>();

            Task.Run(async () =>
            {
                try
                {
                    var (serverResponse, issuedItem) = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                    string.Format(Resources.Urls.PosPayIssuedItemsGetItem, key),
                    HttpMethod.Get);

                    // A non-null item with an error status still counts as a failure; the item is
                    // passed on only when both checks pass.
                    if (issuedItem != null && !serverResponse.HasError)
                    {
                        taskComplete.TrySetResult(issuedItem);
                    }
                    else
                    {
                        taskComplete.TrySetResult(null);
                    }
                }
                catch (Exception)
                {
                    // Any exception from the session call ends up here and becomes a null result
                    // rather than a faulted task.
                    taskComplete.TrySetResult(null);
                }
            });

            // This is returned at once, possibly before the request has started, and its result
            // arrives when the background task sets it.
            return taskComplete.Task;
        }

        /// <summary>
        /// Reject posts no body, so the server acts only on the key in the URL.
        /// </summary>
        public async Task<PosPayIssuedItem> RejectItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                string.Format(Resources.Urls.PosPayIssuedItemsReject, item?.Key),
                HttpMethod.Post);

            if(displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemRejectedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItem> RejectItemAsync(PosPayIssuedItem item)
        {
            return RejectItemAsync(item, false);
        }

        public async Task<PosPayIssuedItem> CancelItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                string.Format(Resources.Urls.PosPayIssuedItemsCancel, item?.Key),
                HttpMethod.Post);

            if(displayToast)
            {
                // Cancel shows the same success text as reject.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemRejectedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItem> CancelItemAsync(PosPayIssuedItem item)
        {
            return CancelItemAsync(item, false);
        }

        /// <summary>
        /// Create has no key in its URL, since the item is new, and sends the whole item as the
        /// body.
        /// </summary>
        public async Task<PosPayIssuedItem> CreateItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            // The create URL is used as it is, with no key, so the item body is the only thing
            // that tells the server what to create.
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                Resources.Urls.PosPayIssuedItemsCreate, 
                HttpMethod.Post, 
                item);

            if(displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemCreatedSuccess, response, callback);
            }

            // This is the object from the server's reply, not the item that was passed in, so a
            // caller that needs the server's version must use this return value.
            return response.Item2;
        }

        public Task<PosPayIssuedItem> CreateItemAsync(PosPayIssuedItem item)
        {
            return CreateItemAsync(item, false);
        }

        /// <summary>
        /// Approve posts with the key in the URL and no body, and shows ItemApprovedSuccess when a
        /// toast is asked for.
        /// </summary>
        public async Task<PosPayIssuedItem> ApproveItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                    string.Format(Resources.Urls.PosPayIssuedItemsApprove, item?.Key),
                    HttpMethod.Post);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemApprovedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItem> ApproveItemAsync(PosPayIssuedItem item)
        {
            return ApproveItemAsync(item, false);
        }

        /// <summary>
        /// Remove is a POST and uses its own success text, so it is a separate server action from
        /// delete.
        /// </summary>
        public async Task<PosPayIssuedItem> RemoveItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItem>(
                    string.Format(Resources.Urls.PosPayIssuedItemsRemove, item?.Key),
                    HttpMethod.Post);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemRemovedSuccess, response, callback);
            }

            return response.Item2;
        }

        /// <summary>
        /// This overload removes the item with no toast and no callback, so the returned item is
        /// the only result.
        /// </summary>
        public Task<PosPayIssuedItem> RemoveItemAsync(PosPayIssuedItem item)
        {
            return RemoveItemAsync(item, false);
        }
    }
}
