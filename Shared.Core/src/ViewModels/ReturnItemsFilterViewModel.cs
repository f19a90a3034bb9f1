/*
 * Filter screen for return items: the constructor creates a fresh filter, uses its Dispositions as
 * the toggles, then initializes.
 */
using Shared.Core.Models;

namespace Shared.Core.ViewModels
{
    public class ReturnItemsFilterViewModel :
        BaseSearchFilterViewModel<ReturnItemFilter>
    {
        public ReturnItemsFilterViewModel() : base()
        {
            Model = new ReturnItemFilter();
            Toggles = Model.Dispositions;
            Initialize();
        }
    }
}
