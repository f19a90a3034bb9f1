/*
 * Declares paged list retrieval for master-detail screens, plus a search variant that adds a
 * filter type. Items must be reference types implementing IKeyedModel, and filters must be
 * reference types.
 */
using System.Threading.Tasks;
using Shared.Core.Models.Common;
using Shared.Core.Models.Interfaces;

namespace Shared.Core.Interfaces
{
    public interface IMasterDetailListService<TItem>
        where TItem : class, IKeyedModel
    {
        Task<Pager<TItem>> GetMasterDetailItemsListAsync(DetailedPagerInfo pager);
    }

    public interface IMasterDetailSearchListService<TItem, TFilter>
        : IMasterDetailListService<TItem>
        where TItem : class, IKeyedModel
        where TFilter : class
    {
        Task<Pager<TItem>> SearchMasterDetailItemsListAsync(SearchModel<TItem, TFilter> model);
    }
}
