/*
 * Wraps the server's endpoints for batches of issued checks. It has one read, which resolves to
 * null on any failure, and the actions confirm, cancel, approve, reject and delete. Each action
 * puts the batch key into a URL, sends it through the shared session and returns the second
 * element of the session's response pair, which is the batch the server sent back. When a toast is
 * asked for, the whole pair and the callback go to the layout manager after the request has
 * finished. The short overloads pass false, so they never show a toast and never use a callback.
 */
using Shared.Core.Models;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    using Extensions;
    using Interfaces;
    using System;
    using Tuple = System.Tuple;

    /// <summary>
    /// Client for issued-check batches. Each action has an overload that acts without a toast and
    /// one that can show a toast and hand the callback on.
    /// </summary>
    public class PosPayIssuedItemsBatchService : IPosPayIssuedItemsBatchService
    {
        /// <summary>
        /// Every request goes out through this session, and the service keeps no state beyond these
        /// two fields.
        /// </summary>
        private readonly ISession _session;
        /// <summary>
        /// Used only inside the displayToast branches, after the request has completed.
        /// </summary>
        private readonly ILayoutManager _layoutManager;

        public PosPayIssuedItemsBatchService(ISession session, ILayoutManager layoutManager)
        {
            _session = session;
            _layoutManager = layoutManager;
        }
        /// <summary>
        /// The request runs on a thread-pool task, and the caller waits on a completion source. The
        /// result is null when the server reports an error or returns no batch, so callers must
        /// check for null instead of catching errors.
        /// </summary>
        public Task<PosPayIssuedItemBatch> GetBatchAsync(string key)
        {
            // The returned task completes only when the background work below sets a result. The
            // try and the catch both set one, so the caller does not wait forever unless the
            // session call itself never finishes.
            TaskCompletionSource<PosPayIssuedItemBatch> taskComplete = new TaskCompletionSource<PosPayIssuedItemBatch>();

            // If the request throws, the result is null.
            Task.Run(async () =>
            {
                try
                {
                    var (serverResponse, item) = await _session.SendRestApiRequestAsync<PosPayIssuedItemBatch>(
                    string.Format(Resources.Urls.PosPayIssuedItemsBatchGetItem, key),
                    HttpMethod.Get);

                    // Both checks are needed, because a batch that comes back with an error status
                    // still counts as a failure and yields null.
                    if (item != null && !serverResponse.HasError)
                    {
                        taskComplete.TrySetResult(item);
                    }
                    else
                    {
                        taskComplete.TrySetResult(null);
                    }
                }
                catch (Exception)
                {
                    // Catching here turns a thrown request into a null result. Without it the
                    // Task.Run task would fault, nothing would set the completion source, and the
                    // returned task would never complete.
                    taskComplete.TrySetResult(null);
                }
            });

            // This is returned at once, possibly before the request has even started, and it
            // completes when the background task sets its result.
            return taskComplete.Task;
        }

        /// <summary>
        /// A null item is not rejected: item?.Key formats as an empty value in the URL, and the
        /// request is still sent.
        /// </summary>
        public async Task<PosPayIssuedItemBatch> ConfirmBatchAsync(PosPayIssuedItemBatch item, bool displayToast, Action<PosPayIssuedItemBatch> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItemBatch>(
                    string.Format(Resources.Urls.PosPayIssuedItemsBatchConfirm, item?.Key),
                    HttpMethod.Post);

            // The toast step runs after every request, whatever the server answered. The layout
            // manager gets the full response pair, including the server status, together with the
            // callback.
            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemConfirmedSuccess, response, callback);
            }

            // Item2 is the batch from the response pair and may be null. The server status in
            // Item1 is not passed on, so the caller sees only the batch.
            return response.Item2;
        }

        /// <summary>
        /// This overload sends no toast and no callback, so a caller using it must report the
        /// outcome itself.
        /// </summary>
        public Task<PosPayIssuedItemBatch> ConfirmBatchAsync(PosPayIssuedItemBatch item)
        {
            return ConfirmBatchAsync(item, false);
        }

        public async Task<PosPayIssuedItemBatch> CancelBatchAsync(PosPayIssuedItemBatch item, bool displayToast, Action<PosPayIssuedItemBatch> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItemBatch>(
                    string.Format(Resources.Urls.PosPayIssuedItemsBatchCancel, item?.Key),
                    HttpMethod.Post);

            if (displayToast)
            {
                // Cancel shows the same success text as reject.
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemRejectedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItemBatch> CancelBatchAsync(PosPayIssuedItemBatch item)
        {
            return CancelBatchAsync(item, false);
        }

        public async Task<PosPayIssuedItemBatch> ApproveBatchAsync(PosPayIssuedItemBatch item, bool displayToast, Action<PosPayIssuedItemBatch> callback = null)
        {
            // Approve posts no body, so only the key in the URL tells the server which batch to
            // act on.
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItemBatch>(
                    string.Format(Resources.Urls.PosPayIssuedItemsBatchApprove, item?.Key),
                    HttpMethod.Post);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemApprovedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItemBatch> ApproveBatchAsync(PosPayIssuedItemBatch item)
        {
            return ApproveBatchAsync(item, false);
        }

        public async Task<PosPayIssuedItemBatch> RejectBatchAsync(PosPayIssuedItemBatch item, bool displayToast, Action<PosPayIssuedItemBatch> callback = null)
        {
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItemBatch>(
                    string.Format(Resources.Urls.PosPayIssuedItemsBatchReject, item?.Key),
                    HttpMethod.Post);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemRejectedSuccess, response, callback);
            }

            return response.Item2;
        }

        public Task<PosPayIssuedItemBatch> RejectBatchAsync(PosPayIssuedItemBatch item)
        {
            return RejectBatchAsync(item, false);
        }

        public async Task<PosPayIssuedItemBatch> DeleteBatchAsync(PosPayIssuedItemBatch item, bool displayToast, Action<PosPayIssuedItemBatch> callback = null)
        {
            // Delete uses the HTTP DELETE verb, while the other batch actions use POST.
            var response = await _session.SendRestApiRequestAsync<PosPayIssuedItemBatch>(
                    string.Format(Resources.Urls.PosPayIssuedItemsBatchDelete, item?.Key),
                    HttpMethod.Delete);

            if (displayToast)
            {
                _layoutManager.HandleActionedItemResponseToast(Resources.Strings.ItemDeletedSuccess, response, callback);
            }

            return response.Item2;
        }

        /// <summary>
        /// This deletes without a toast, so the returned batch is the caller's only sign of the
        /// outcome.
        /// </summary>
        public Task<PosPayIssuedItemBatch> DeleteBatchAsync(PosPayIssuedItemBatch item)
        {
            return DeleteBatchAsync(item, false);
        }
    }
}
