/*
 * Builds a new check deposit filter, binds its status collection as the toggles, then initializes.
 */
using Shared.Core.Models;

namespace Shared.Core.ViewModels
{
    public class CheckDepositItemsFilterViewModel : BaseSearchFilterViewModel<CheckDepositFilter>
    {
        public CheckDepositItemsFilterViewModel()
        {
            Model = new CheckDepositFilter();
            Toggles = Model.Status;

            Initialize();
        }
    }
}
