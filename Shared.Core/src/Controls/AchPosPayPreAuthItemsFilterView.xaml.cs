/*
 * Builds the search filter panel for pre-authorization items on top of the shared filter view
 * base. It offers four status toggles, and two of them are enabled only while this view's
 * UiOptions contain a matching flag. The first three toggles are the default selection. When
 * Permissions changes and lacks the create permission, the add button is hidden.
 */
using System.Collections.Generic;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class AchPosPayPreAuthItemsFilterView : Shared.Core.Views.BaseSearchFilterView<AchPosPayPreAuthItemsFilterViewModel, AchPosPayPreAuthItemFilter, AchPosPayPreAuthItemStatusEnum>
    {
        protected override IValueConverter ToggleConverter { get { return new Shared.Core.Converters.AchPosPayPreAuthItemStatusIconConverter(); } }
        protected override bool HasAddButton { get { return true; } }

        public AchPosPayPreAuthItemsFilterView()
        {
            var toggleActive = new Shared.Core.Views.SearchToggle { Toggle = AchPosPayPreAuthItemStatusEnum.Active };

            var toggleInReview = new Shared.Core.Views.SearchToggle { Toggle = AchPosPayPreAuthItemStatusEnum.InReview };
            // IsEnabled follows this view's UiOptions through HasEnumFlagConverter, so In Review
            // can only be used while the HasPreAuthDualControl option is set.
            toggleInReview.SetBinding(Shared.Core.Views.SearchToggle.IsEnabledProperty, new Binding(nameof(UiOptions))
            {
                Source = this,
                Converter = new Shared.Core.Converters.HasEnumFlagConverter(),
                ConverterParameter = AchPosPayUiOption.HasPreAuthDualControl
            });

            var toggleAnyPending = new Shared.Core.Views.SearchToggle { Toggle = AchPosPayPreAuthItemStatusEnum.AnyPending };
            // Same pattern as above, gated on the AllowPreAuthInProgress option.
            toggleAnyPending.SetBinding(Shared.Core.Views.SearchToggle.IsEnabledProperty, new Binding(nameof(UiOptions))
            {
                Source = this,
                Converter = new Shared.Core.Converters.HasEnumFlagConverter(),
                ConverterParameter = AchPosPayUiOption.AllowPreAuthInProgress
            });

            var toggleExpired = new Shared.Core.Views.SearchToggle { Toggle = AchPosPayPreAuthItemStatusEnum.Expired };

            Toggles = new List<Shared.Core.Views.SearchToggle> { toggleActive, toggleInReview, toggleAnyPending, toggleExpired };
            // Expired is left out of the defaults, so the filter starts with only the other three
            // statuses.
            DefaultToggles = new List<Shared.Core.Views.SearchToggle> { toggleActive, toggleInReview, toggleAnyPending };
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // This runs only when Permissions itself changes, after the base handler has run.
            if (propertyName == nameof(Permissions) && !Permissions.HasFlag(AchPosPayStatusPermission.CreatePreAuthorization))
            {
                // Clearing the triggers stops them from applying a visibility value again after
                // the button is hidden.
                AddButton.Triggers.Clear();
                AddButton.IsVisible = false;
            }
        }
    }
}
