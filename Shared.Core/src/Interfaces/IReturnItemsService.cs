/*
 * Declares paged listing, search, single-item fetch and initial data for return items. Unlike the
 * issued and decision item services, GetItemAsync takes an item rather than a key.
 */
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Models.Common;

namespace Shared.Core.Interfaces
{
    public interface IReturnItemsService
        : IMasterDetailSearchListService<ReturnItem, ReturnItemFilter>
    {
        Task<Pager<ReturnItem>> GetItemsListAsync(DetailedPagerInfo pager);
        Task<Pager<ReturnItem>> SearchItemsListAsync(SearchModel<ReturnItem, ReturnItemFilter> model);
        Task<ReturnItem> GetItemAsync(ReturnItem item);
        Task<ReturnItemsInitialData> GetInitialDataAsync(ListInitialDataConfig model);
    }
}
