/*
 * Pairs a check-deposit list (master) with a detail view and binds their view models: the detail
 * supplies the add command to the master, and the master feeds status, initial data and remaining
 * count to the detail.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class CheckDepositItemsMasterDetailView : MasterDetailSearchableListCarouselView
    {
        public ISearchFilterViewModel<CheckDepositFilter> SearchFilter
        {
            // The cast fails at runtime if the master's filter view model does not implement the
            // CheckDepositFilter interface.
            get => (ISearchFilterViewModel<CheckDepositFilter>)Master.SearchFilter.ViewModel;
        }

        public CheckDepositItemsMasterDetailView()
        {
            Master = new CheckDepositItemsView();
            Detail = new CheckDepositItemsDetailView();
        }

        protected override void SetBindings()
        {
            base.SetBindings<CheckDeposit, CheckDepositFilter>();
            Binding addCheckDepositCommand = new Binding("AddCheckDepositCommand", BindingMode.OneWay, source: Detail.ViewModel);
            Master.ViewModel.SetBinding(CheckDepositItemsViewModel.AddCheckDepositCommandProperty, addCheckDepositCommand);

            Binding status = new Binding("Status", BindingMode.OneWay, source: Master.ViewModel);
            Detail.ViewModel.SetBinding(CheckDepositItemsDetailViewModel.StatusProperty, status);

            Binding initialData = new Binding("InitialData", BindingMode.OneWay, source: Master.ViewModel);
            Detail.ViewModel.SetBinding(CheckDepositItemsDetailViewModel.InitialDataProperty, initialData);

            // TwoWay, unlike the bindings above, so changes the detail makes to the remaining
            // count are written back to the master's view model.
            Binding remainingCount = new Binding("RemainingCount", BindingMode.TwoWay, source: Master.ViewModel);
            Detail.ViewModel.SetBinding(CheckDepositItemsDetailViewModel.RemainingCountProperty, remainingCount);
        }
    }
}
