/*
 * Shows the searchable list of ACH pre-auth items. The title comes from customer settings. When
 * the settings disable the filter bar, an account picker bound to the view model's accounts
 * replaces it. Picker changes are throttled and passed to the search filter's view model as an
 * account key. The picker appears only once the view model reports its accounts are initialized.
 */
using Autofac;
using Shared.Core.ViewModels;
using System;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AchPosPayPreAuthItemsView : Shared.Core.Views.BaseMasterSearchableListView<Shared.Core.ViewModels.AchPosPayPreAuthItemsViewModel>
    {
		/// <summary>
		/// Starts at MinValue so the first picker change always passes the 500 ms throttle.
		/// </summary>
		private DateTime _prevAccountSearchTime = DateTime.MinValue;

        public override Shared.Core.Interfaces.INavigationView<Xamarin.Forms.BindableObject> SearchFilter => SearchFilterControl;

		public AchPosPayPreAuthItemsView()
		{
            var settings = AppContainer.Container.Resolve<Shared.Core.Interfaces.ICustomerSettings>();
            Title = settings.ACHPreAuthObjectName.PluralName;
			InitializeComponent();

			// With the filter bar enabled, none of the picker wiring below runs.
			if(!settings.EnableACHPreAuthFilterBar)
            {
                SearchFilterControl.SetShowFilterBar(false);
                SearchFilterControl.ListPicker.ItemsSource = ViewModel.AccountsSource;
                SearchFilterControl.ListPicker.Title = "Select Account";
                SearchFilterControl.ListPicker.NoItemsText = "There are no accounts in this list.";
                SearchFilterControl.ListPicker.Mask = nameof(Shared.Core.Models.Account.FullName);
                SearchFilterControl.ListPicker.SearchPlaceholder = "filter by last 4 digits of account";
                SearchFilterControl.ListPicker.Placeholder = "select account";
                SearchFilterControl.ListPicker.SelectedItem = ViewModel.Account;
                SearchFilterControl.ListPicker.SetIconVisibility(false);

                SearchFilterControl.ListPicker.SelectedItemChanged += (obj, args) =>
                {
                    // A change arriving 300 ms after the last accepted one is dropped, and the
                    // timestamp is left unchanged.
                    if (DateTime.UtcNow.Subtract(_prevAccountSearchTime).TotalMilliseconds < 500) return;
                    _prevAccountSearchTime = DateTime.UtcNow;

                    var accountKey = default(string);
                    // A cleared selection leaves accountKey null, which SetAccountFilter still
                    // receives.
                    if (SearchFilterControl.ListPicker.SelectedItem != null) accountKey = ((Shared.Core.Models.Account)SearchFilterControl.ListPicker.SelectedItem).Key;
                    SearchFilterControl.ViewModel.SetAccountFilter(accountKey);
                };
                
                // Marks the account filter as required and shows the picker.
                ViewModel.AccountsIntialized += (obj, ags) =>
                {
                    SearchFilterControl.Model.RequireAccountFilter = true;
                    SearchFilterControl.SetShowListPicker(true);
                };
            }
        }
	}
}
