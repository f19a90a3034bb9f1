/*
 * Declares the batch actions on issued items: fetch by key, then confirm, delete, reject, cancel
 * or approve, each returning the resulting batch.
 */
using System.Threading.Tasks;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    public interface IPosPayIssuedItemsBatchService
    {
        Task<PosPayIssuedItemBatch> GetBatchAsync(string key);
        /// <summary>
        /// Every action has two overloads: one that takes only the batch, and one that adds
        /// displayToast and an optional callback taking the batch. The pairs are declared in
        /// varying order, which does not affect overload resolution.
        /// </summary>
        Task<PosPayIssuedItemBatch> ConfirmBatchAsync(PosPayIssuedItemBatch item);
        Task<PosPayIssuedItemBatch> ConfirmBatchAsync(PosPayIssuedItemBatch item, bool displayToast, System.Action<PosPayIssuedItemBatch> callback = null);
        Task<PosPayIssuedItemBatch> DeleteBatchAsync(PosPayIssuedItemBatch item);
        Task<PosPayIssuedItemBatch> DeleteBatchAsync(PosPayIssuedItemBatch item, bool displayToast, System.Action<PosPayIssuedItemBatch> callback = null);
        Task<PosPayIssuedItemBatch> RejectBatchAsync(PosPayIssuedItemBatch item, bool displayToast, System.Action<PosPayIssuedItemBatch> callback = null);
        Task<PosPayIssuedItemBatch> RejectBatchAsync(PosPayIssuedItemBatch item);
        Task<PosPayIssuedItemBatch> CancelBatchAsync(PosPayIssuedItemBatch item, bool displayToast, System.Action<PosPayIssuedItemBatch> callback = null);
        Task<PosPayIssuedItemBatch> CancelBatchAsync(PosPayIssuedItemBatch item);
        Task<PosPayIssuedItemBatch> ApproveBatchAsync(PosPayIssuedItemBatch item, bool displayToast, System.Action<PosPayIssuedItemBatch> callback = null);
        Task<PosPayIssuedItemBatch> ApproveBatchAsync(PosPayIssuedItemBatch item);
    }
}
