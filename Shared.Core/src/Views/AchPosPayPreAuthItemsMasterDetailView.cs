using Xamarin.Forms;
using Shared.Core.Extensions;
using Shared.Core.Models;
using Shared.Core.Interfaces;

namespace Shared.Core.Views
{
    /// <summary>
    /// Ach pos pay pre auth items master detail view.
    /// </summary>
    public class AchPosPayPreAuthItemsMasterDetailView : MasterDetailSearchableListCarouselView
    {
        /// <summary>
        /// Gets the search filter.
        /// </summary>
        /// <value>The search filter.</value>
        public ISearchFilterViewModel<AchPosPayPreAuthItemFilter> SearchFilter => (ISearchFilterViewModel<AchPosPayPreAuthItemFilter>)Master.SearchFilter.ViewModel;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Shared.Core.Views.AchPosPayPreAuthItemsMasterDetailView"/> class.
        /// </summary>
        public AchPosPayPreAuthItemsMasterDetailView()
        {
            // Master and Detail are both set here, because SetBindings ties their view models to
            // each other.
            Master = new AchPosPayPreAuthItemsView();
            Detail = new AchPosPayPreAuthItemsDetailView();
        }

        /// <summary>
        /// Sets the bindings.
        /// </summary>
        protected override void SetBindings()
        {
            // The base call runs before the cross-bindings below, which read Master.ViewModel and
            // Detail.ViewModel on both parts.
            base.SetBindings<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter>();

            // The add-item command lives on the detail view model; the list only receives it, so
            // the list's add action runs the detail's logic.
            Master.ViewModel.SetBinding(ViewModels.AchPosPayPreAuthItemsViewModel.AddPreAuthItemCommandProperty, new Binding("AddPreAuthItemCommand", source: Detail.ViewModel, mode: BindingMode.OneWay));
            Detail.ViewModel.SetBinding(ViewModels.AchPosPayPreAuthItemsDetailViewModel.StatusProperty, new Binding("Status", source: Master.ViewModel, mode: BindingMode.OneWay));
            Detail.ViewModel.SetBinding(ViewModels.AchPosPayPreAuthItemsDetailViewModel.InitialDataProperty, new Binding("InitialData", source: Master.ViewModel, mode: BindingMode.OneWay));
            // TwoWay, unlike the others, so a change the detail makes to RemainingCount flows back
            // to the list's view model.
            Detail.ViewModel.SetBinding(ViewModels.AchPosPayPreAuthItemsDetailViewModel.RemainingCountProperty, new Binding("RemainingCount", source: Master.ViewModel, mode: BindingMode.TwoWay));
        }
    }
}
