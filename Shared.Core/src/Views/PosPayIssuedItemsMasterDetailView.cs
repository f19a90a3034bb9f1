/*
 * Pairs a master list of issued items with a detail view and links their view models through
 * Xamarin.Forms bindings. The constructor creates both halves, and SetBindings applies the base
 * list bindings before connecting the two view models: the add command flows from detail to
 * master, while status and initial data flow from master to detail.
 */
namespace Shared.Core.Views
{
    using Shared.Core.Constants;
    using Shared.Core.Interfaces;
    using Shared.Core.Models;
    using Shared.Core.ViewModels;


    using Xamarin.Forms;

    public class PosPayIssuedItemsMasterDetailView : MasterDetailSearchableListCarouselView
    {
        /// <summary>
        /// The cast throws InvalidCastException if the master's search filter view model is not
        /// typed for this filter.
        /// </summary>
        public ISearchFilterViewModel<PosPayIssuedItemSummaryFilter> SearchFilter => (ISearchFilterViewModel<PosPayIssuedItemSummaryFilter>)Master.SearchFilter.ViewModel;

        public PosPayIssuedItemsMasterDetailView()
        {
            // SetBindings reads Master.ViewModel and Detail.ViewModel, so both views must exist
            // before it runs.
            Master = new PosPayIssuedItemsView();
            Detail = new PosPayIssuedItemsDetailView();
        }

        protected override void SetBindings()
        {
            base.SetBindings<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter>();

            var addIssuedItemCommandBinding = new Binding(nameof(PosPayIssuedItemsDetailViewModel.AddIssuedItemCommand), BindingMode.OneWay) { Source = Detail.ViewModel };
            Master.ViewModel.SetBinding(PosPayIssuedItemsViewModel.AddIssuedItemCommandProperty, addIssuedItemCommandBinding);

            var statusBinding = new Binding(nameof(PosPayIssuedItemsViewModel.Status), BindingMode.OneWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(PosPayIssuedItemsDetailViewModel.StatusProperty, statusBinding);

            var initialDataBinding = new Binding(nameof(PosPayIssuedItemsViewModel.InitialData), BindingMode.OneWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(PosPayIssuedItemsDetailViewModel.InitialDataProperty, initialDataBinding);

            // TwoWay lets changes in the detail view model write back to the master's
            // RemainingCount.
            var remainingCountBinding = new Binding(nameof(PosPayIssuedItemsViewModel.RemainingCount), BindingMode.TwoWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(PosPayIssuedItemsDetailViewModel.RemainingCountProperty, remainingCountBinding);
        }
    }
}
