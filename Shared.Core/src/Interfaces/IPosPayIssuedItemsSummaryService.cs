/*
 * Declares paged listing and filtered search of issued-item summaries; both take the same
 * parameter types as the inherited master-detail list and search methods.
 */
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Models.Common;

namespace Shared.Core.Interfaces
{
    public interface IPosPayIssuedItemsSummaryService
        : IMasterDetailSearchListService<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter>
    {
        Task<Pager<PosPayIssuedItemSummary>> GetItemsSummaryListAsync(DetailedPagerInfo pager);
        Task<Pager<PosPayIssuedItemSummary>> SearchItemsSummaryListAsync(SearchModel<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter> model);
    }
}
