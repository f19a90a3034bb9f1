/*
 * Declares the decision-item operations: paged listing and search, fetch by key, and pay or return
 * actions that each give back the resulting item.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Models.Common;

namespace Shared.Core.Interfaces
{
    public interface IPosPayDecisionItemsService
        : IMasterDetailSearchListService<PosPayDecisionItem, PosPayDecisionItemFilter>
    {
        /// <summary>
        /// These two take the same parameter types as the inherited master-detail list and search
        /// methods, so one implementation can serve both.
        /// </summary>
        Task<Pager<PosPayDecisionItem>> GetItemsListAsync(DetailedPagerInfo pager);
        Task<Pager<PosPayDecisionItem>> SearchItemsListAsync(SearchModel<PosPayDecisionItem, PosPayDecisionItemFilter> model);
        Task<PosPayDecisionItem> GetItemAsync(string key);
        Task<PosPayDecisionItem> PayItemAsync(PosPayDecisionItem item);
        Task<PosPayDecisionItem> PayItemAsync(PosPayDecisionItem item, bool displayToast, System.Action<PosPayDecisionItem> callback = null);
        /// <summary>
        /// Returning an item needs a ReturnReason, and GetItemReturnReasonsAsync supplies the list
        /// of reasons.
        /// </summary>
        Task<PosPayDecisionItem> ReturnItemAsync(PosPayDecisionItem item, ReturnReason returnReason);
        Task<PosPayDecisionItem> ReturnItemAsync(PosPayDecisionItem item, ReturnReason returnReason, bool displayToast, System.Action<PosPayDecisionItem> callback = null);
        Task<List<ReturnReason>> GetItemReturnReasonsAsync();
    }
}
