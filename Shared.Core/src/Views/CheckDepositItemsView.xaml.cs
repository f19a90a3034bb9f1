/*
 * Code-behind for a searchable deposits list page that hands its XAML search filter to the base
 * view and opens the customer-service number when it is tapped.
 */
using Shared.Core.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckDepositItemsView : BaseMasterSearchableListView<CheckDepositItemsViewModel>
    {
        public override Interfaces.INavigationView<BindableObject> SearchFilter => SearchFilterControl;

        public CheckDepositItemsView()
        {
            Title = "Deposits";
            InitializeComponent();
        }

        private void OnCustomerServiceTapped(object sender, EventArgs e)
        {
            try
            {
                // A blank number is skipped, and any exception from building the Uri or opening it
                // is swallowed, so the tap then does nothing.
                if (!string.IsNullOrWhiteSpace(ViewModel.InitialData.FormattedCustomerServiceNumber))
                    Device.OpenUri(new Uri(ViewModel.InitialData.FormattedCustomerServiceNumber));
            }
            catch (Exception)
            {

            }
        }
    }
}
