/*
 * Sets up a search filter view for decision items with three status toggles (Undecided, Return,
 * Pay), shown through a status icon converter, and Undecided as the only default toggle.
 */
using System.Collections.Generic;
using Shared.Core.Converters;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Repositories;
using Shared.Core.ViewModels;
using Shared.Core.Views;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class PosPayDecisionItemsFilterView : BaseSearchFilterView<PosPayDecisionItemsFilterViewModel, PosPayDecisionItemFilter, PosPayDecisionItemStatus>
    {
        /// <summary>
        /// The expression body builds a new converter each time this property is read.
        /// </summary>
        protected override IValueConverter ToggleConverter => new PosPayDecisionItemStatusIconConverter();

        public PosPayDecisionItemsFilterView()
        {
            // One instance is kept here so that the same object goes into both Toggles and
            // DefaultToggles.
            var undecided = new SearchToggle { Toggle = PosPayDecisionItemStatus.Undecided };

            Toggles = new List<SearchToggle>
            {
                undecided,
                new SearchToggle { Toggle = PosPayDecisionItemStatus.Return },
                new SearchToggle { Toggle = PosPayDecisionItemStatus.Pay }
            };

            DefaultToggles = new List<SearchToggle> { undecided };
        }
    }
}
