/*
 * Builds a fresh decision item filter model and points the toggles at its Decision values before
 * the base Initialize runs.
 */
using Shared.Core.Models;

namespace Shared.Core.ViewModels
{
    public class AchPosPayDecisionItemsFilterViewModel : BaseSearchFilterViewModel<AchPosPayDecisionItemFilter>
    {
        public AchPosPayDecisionItemsFilterViewModel()
        {
            Model = new AchPosPayDecisionItemFilter();
            Toggles = Model.Decision;

            Initialize();
        }
    }
}
