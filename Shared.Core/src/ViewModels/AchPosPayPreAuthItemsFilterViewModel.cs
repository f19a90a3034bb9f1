/*
 * Filter panel for the pre-authorization list, whose toggles edit Model.Status directly.
 * SetAccountFilter replaces the account keys with one key, or clears them for a blank key, and
 * then commits with a 300 delay.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;

namespace Shared.Core.ViewModels
{
    public class AchPosPayPreAuthItemsFilterViewModel : BaseSearchFilterViewModel<AchPosPayPreAuthItemFilter>
    {
        public AchPosPayPreAuthItemsFilterViewModel()
        {
            Model = new AchPosPayPreAuthItemFilter();
            Toggles = Model.Status;

            Initialize();
        }

        public void SetAccountFilter(string key)
        {
            Model.AccountKeys.Clear();
            if (!string.IsNullOrWhiteSpace(key))
            {
                Model.AccountKeys.Add(key);
            }

            Commit(300);
        }
    }
}
