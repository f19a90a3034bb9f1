/*
 * Sets up a check-deposit search filter with four status toggles and an add button whose
 * visibility follows the permissions. All four statuses are offered, and every status except
 * Complete is selected by default. Whenever Permissions changes, the add button is shown only if
 * the permissions include the create-deposit flag.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Shared.Core.Converters;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class CheckDepositItemsFilterView : BaseSearchFilterView<ViewModels.CheckDepositItemsFilterViewModel, CheckDepositFilter, CheckDepositStatusEnum>
    {
        /// <summary>
        /// Expression-bodied, so each read creates a new converter instance.
        /// </summary>
        protected override IValueConverter ToggleConverter => new CheckDepositStatusIconConverter();
        protected override bool HasAddButton => true;

        public CheckDepositItemsFilterView()
        {
           

            // The same instances go into both Toggles and DefaultToggles, so each default entry is
            // one of the objects in the full list.
            var open = new SearchToggle() {Toggle = CheckDepositStatusEnum.Open};
            var inReview = new SearchToggle() {Toggle = CheckDepositStatusEnum.InReview};
            var processing = new SearchToggle() {Toggle = CheckDepositStatusEnum.Processing};
            var completed = new SearchToggle() {Toggle = CheckDepositStatusEnum.Complete};
            Toggles = new List<SearchToggle>()
            {
                open,
                inReview,
                processing,
                completed
            };

            // Set the default toggles to display.
            DefaultToggles = new List<SearchToggle>()
            {
                open,
                inReview,
                processing
            };
            
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Matched by literal name, so only a change reported as "Permissions" updates the
            // button.
            if (propertyName == "Permissions")
            {
                // Null permissions count as lacking the flag and hide the button.
                if (Permissions == null || !Permissions.HasFlag(CheckDepositPermission.CanCreateDeposit))
                {

                    AddButton.IsVisible = false;
                    return;
                }

                AddButton.IsVisible = true;
            }
        }
    }
}
