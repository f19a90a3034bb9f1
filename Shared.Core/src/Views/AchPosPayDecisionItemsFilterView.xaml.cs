/*
 * Sets up the search filter for ACH positive-pay decision items with three status toggles:
 * Undecided, Return and Pay. Only Undecided is selected by default, and status icons come from a
 * dedicated converter.
 */
using System.Collections.Generic;
using Shared.Core.Converters;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class AchPosPayDecisionItemsFilterView : BaseSearchFilterView<AchPosPayDecisionItemsFilterViewModel, AchPosPayDecisionItemFilter, AchPosPayDecisionItemStatusEnum>
    {

        /// <summary>
        /// A new converter instance is returned on every read of this property.
        /// </summary>
        protected override IValueConverter ToggleConverter => new AchPosPayDecisionItemStatusIconConverter();
  


        public AchPosPayDecisionItemsFilterView()
		{
			var undecided = new SearchToggle() { Toggle = AchPosPayDecisionItemStatusEnum.Undecided };
            var returnToggle = new SearchToggle() { Toggle = AchPosPayDecisionItemStatusEnum.Return };
            var payToggle = new SearchToggle() { Toggle = AchPosPayDecisionItemStatusEnum.Pay };
            Toggles = new List<SearchToggle> { undecided, returnToggle, payToggle };
            // The default list holds the same SearchToggle instance that appears in Toggles, not a
            // copy.
            DefaultToggles = new List<SearchToggle> { undecided };
		}
    }
}
