/*
 * Service contract for pre-authorization items across their lifecycle: create, edit, delete and
 * undelete, approve or reject, plus paged lists, search and single-item lookup. Each change
 * operation comes in two forms. One takes only the item; the other adds a displayToast flag and an
 * optional callback, defaulting to null, that receives the resulting item. Every call returns its
 * result asynchronously.
 */
using Shared.Core.Models;
using Shared.Core.Models.Common;
using System;
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IAchPosPayPreAuthService: IMasterDetailSearchListService<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter>
    {
        /// <summary>
        /// Undelete takes the whole item rather than a key, the same as delete.
        /// </summary>
        Task<AchPosPayPreAuthItem> UnDeleteItemAsync(AchPosPayPreAuthItem item);

        Task<AchPosPayPreAuthItem> UnDeleteItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null);

        Task<AchPosPayPreAuthItem> DeleteItemAsync(AchPosPayPreAuthItem item);

        Task<AchPosPayPreAuthItem> DeleteItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null);

        Task<AchPosPayPreAuthItem> EditItemAsync(AchPosPayPreAuthItem item);

        Task<AchPosPayPreAuthItem> EditItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null);

        Task<AchPosPayPreAuthItem> CreateItemAsync(AchPosPayPreAuthItem item);

        Task<AchPosPayPreAuthItem> CreateItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null);

        Task<AchPosPayPreAuthItem> ApproveItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null);

        Task<AchPosPayPreAuthItem> ApproveItemAsync(AchPosPayPreAuthItem item);

        Task<AchPosPayPreAuthItem> RejectItemAsync(AchPosPayPreAuthItem item, bool displayToast, Action<AchPosPayPreAuthItem> callback = null);

        Task<AchPosPayPreAuthItem> RejectItemAsync(AchPosPayPreAuthItem item);

        /// <summary>
        /// Paging takes a DetailedPagerInfo, while search takes the same search model type used by
        /// the base list service.
        /// </summary>
        Task<Pager<AchPosPayPreAuthItem>> GetItemsListAsync(DetailedPagerInfo pager);

        Task<Pager<AchPosPayPreAuthItem>> SearchItemsListAsync(SearchModel<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter> model);

        /// <summary>
        /// Lookup accepts either an existing item or its string key.
        /// </summary>
        Task<AchPosPayPreAuthItem> GetItemAsync(AchPosPayPreAuthItem item);

        Task<AchPosPayPreAuthItem> GetItemAsync(string key);
    }
}
