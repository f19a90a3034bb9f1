/*
 * Declares single issued-item operations: fetch by key, and create, edit, approve, reject, cancel,
 * delete or remove, each returning the resulting item.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    public interface IPosPayIssuedItemsService
    {
        /// <summary>
        /// Every operation other than GetItemAsync comes as a pair. The short form takes just the
        /// item, and the long form adds displayToast and an optional Action&lt;PosPayIssuedItem&gt;
        /// callback that defaults to null.
        /// </summary>
        Task<PosPayIssuedItem> DeleteItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> DeleteItemAsync(PosPayIssuedItem item);
        Task<PosPayIssuedItem> EditItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> EditItemAsync(PosPayIssuedItem item);
        /// <summary>
        /// This is the only lookup, and it takes a string key instead of an item.
        /// </summary>
        Task<PosPayIssuedItem> GetItemAsync(string key);
        Task<PosPayIssuedItem> RejectItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> RejectItemAsync(PosPayIssuedItem item);
        Task<PosPayIssuedItem> CancelItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> CancelItemAsync(PosPayIssuedItem item);
        Task<PosPayIssuedItem> CreateItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> CreateItemAsync(PosPayIssuedItem item);
        Task<PosPayIssuedItem> ApproveItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> ApproveItemAsync(PosPayIssuedItem item);
        Task<PosPayIssuedItem> RemoveItemAsync(PosPayIssuedItem item, bool displayToast, Action<PosPayIssuedItem> callback = null);
        Task<PosPayIssuedItem> RemoveItemAsync(PosPayIssuedItem item);
    }
}
