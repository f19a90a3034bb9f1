/*
 * Pairs a return-items list as master with a detail view, then adds the base class's generic
 * bindings plus a one-way link that feeds the master's InitialData to the detail view model.
 */
using Xamarin.Forms;
using Shared.Core.Models;
using Shared.Core.Helpers;
using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Interfaces;
using Shared.Core.ViewModels;

namespace Shared.Core.Views
{
    public class ReturnItemsMasterDetailView : MasterDetailSearchableListCarouselView
    {
        /// <summary>
        /// The master's filter view model is cast to the generic
        /// interface; if it does not implement ISearchFilterViewModel&lt;ReturnItemFilter&gt;, this
        /// throws InvalidCastException.
        /// </summary>
        public ISearchFilterViewModel<ReturnItemFilter> SearchFilter => (ISearchFilterViewModel<ReturnItemFilter>)Master.SearchFilter.ViewModel;

        public ReturnItemsMasterDetailView()
        {
            Master = new ReturnItemsView();
            Detail = new ReturnItemsDetailView();
        }

        protected override void SetBindings()
        {
            SetBindings<ReturnItem, ReturnItemFilter>();
            // OneWay keeps the master as the only source: changes to its InitialData reach the
            // detail view model, but values set on the detail side never write back.
            var initialDataBinding = new Binding("InitialData", source: Master.ViewModel)
            {
                Mode = BindingMode.OneWay
            };
            Detail.ViewModel.SetBinding(ReturnItemsDetailViewModel.InitialDataProperty, initialDataBinding);
        }
    }
}
