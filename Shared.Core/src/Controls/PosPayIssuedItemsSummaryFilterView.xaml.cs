/*
 * Builds a search filter view for PosPay issued item summaries on top of BaseSearchFilterView,
 * adding a status icon converter, an add button and four status toggles that are all in the
 * default set. After construction it reacts to property changes: a Permissions value without
 * CanCreateIssued hides the add button, and a UiOptions value sets whether the in-review toggle is
 * enabled.
 */
using System;
using System.Collections.Generic;
using Shared.Core.Controls;
using Shared.Core.Converters;
using Shared.Core.Views;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public class PosPayIssuedItemsSummaryFilterView : BaseSearchFilterView<PosPayIssuedItemsSummaryFilterViewModel, PosPayIssuedItemSummaryFilter, PosPayIssuedItemSummaryStatusEnum>
    {
        /// <summary>
        /// A new converter instance is created on each read of this property, not cached.
        /// </summary>
        protected override IValueConverter ToggleConverter => new PosPayIssuedItemSummaryStatusIconConverter();
        protected override bool HasAddButton => true;

        /// <summary>
        /// This toggle is kept as a field, unlike the other three, because the UiOptions handler
        /// changes its IsEnabled after construction.
        /// </summary>
        private SearchToggle _inReviewToggle;
        public PosPayIssuedItemsSummaryFilterView()
        {
            _inReviewToggle = new SearchToggle { Toggle = PosPayIssuedItemSummaryStatusEnum.InReview };
            var readyForProcessToggle = new SearchToggle { Toggle = PosPayIssuedItemSummaryStatusEnum.ReadyForProcessing };
            var processedToggle = new SearchToggle { Toggle = PosPayIssuedItemSummaryStatusEnum.ProcessedSuccess };
            var anyFailedToggle = new SearchToggle { Toggle = PosPayIssuedItemSummaryStatusEnum.AnyFailed };



            Toggles = new List<SearchToggle>() { _inReviewToggle, readyForProcessToggle, processedToggle, anyFailedToggle };
            // DefaultToggles holds the same four instances as Toggles, in the same order, so every
            // status toggle is also in the default set.
            DefaultToggles = new List<SearchToggle>() { _inReviewToggle, readyForProcessToggle, processedToggle, anyFailedToggle };
        }



        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The base handler runs first, so the checks below only add to what it does.
            base.OnPropertyChanged(propertyName);

            if(String.Equals(propertyName, nameof(Permissions)))
            {
                // Permissions is read as PosPayStatusPermission flags; without CanCreateIssued,
                // the add button's triggers are cleared and the button is hidden.
                if (!((PosPayStatusPermission)Permissions).HasFlag(PosPayStatusPermission.CanCreateIssued))
                {
                    if (HasAddButton)
                    {
                        //need to clear the click handler
                        AddButton.Triggers.Clear();
                        AddButton.IsVisible = false;
                    }
                }
            }

            if(String.Equals(propertyName, nameof(UiOptions)))
            {
                // UiOptions is read as PosPayUiOption flags, and these drive the in-review
                // toggle's IsEnabled.
                var uiOptions = (PosPayUiOption)UiOptions;

                //Depending on policycheck this can be disabled
                _inReviewToggle.IsEnabled = uiOptions.HasFlag(PosPayUiOption.None) || uiOptions.HasFlag(PosPayUiOption.None);

            }
        }
    }
}
