/*
 * Service contract for decision items. It pages and searches lists, loads one item by key, pays or
 * returns an item, and fetches the return reasons a return call needs. The pay and return calls
 * each have a second form that adds a displayToast flag and an optional callback that receives the
 * resulting item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Models.Common;

namespace Shared.Core.Interfaces
{
    public interface IAchPosPayDecisionItemsService : IMasterDetailSearchListService<AchPosPayDecisionItem, AchPosPayDecisionItemFilter>
    {
        Task<Pager<AchPosPayDecisionItem>> GetItemsListAsync(DetailedPagerInfo pager);

        Task<Pager<AchPosPayDecisionItem>> SearchItemsListAsync(SearchModel<AchPosPayDecisionItem, AchPosPayDecisionItemFilter> model); 

        Task<AchPosPayDecisionItem> GetItemAsync(string key);

        Task<AchPosPayDecisionItem> PayItemAsync(AchPosPayDecisionItem item);

        /// <summary>
        /// The callback defaults to null, so a caller can ask for a toast without supplying a
        /// follow-up action.
        /// </summary>
        Task<AchPosPayDecisionItem> PayItemAsync(AchPosPayDecisionItem item, bool displayToast, Action<AchPosPayDecisionItem> callback = null);

        Task<AchPosPayDecisionItem> ReturnItemAsync(AchPosPayDecisionItem item, ReturnReason returnReason);

        Task<AchPosPayDecisionItem> ReturnItemAsync(AchPosPayDecisionItem item, ReturnReason returnReason, bool displayToast, Action<AchPosPayDecisionItem> callback = null);

        Task<List<ReturnReason>> GetItemReturnReasonsAsync();
    }
}
