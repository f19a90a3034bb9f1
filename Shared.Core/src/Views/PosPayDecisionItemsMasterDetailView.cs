/*
 * Joins a list view of pos-pay decision items with a detail view, and binds the detail view
 * model's status, initial data and remaining count to the list's view model.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Views
{
	public class PosPayDecisionItemsMasterDetailView : MasterDetailSearchableListCarouselView
	{
		/// <summary>
		/// The cast throws if the master's filter view model has another type.
		/// </summary>
		public ISearchFilterViewModel<PosPayDecisionItemFilter> SearchFilter
			=> (ISearchFilterViewModel<PosPayDecisionItemFilter>) Master.SearchFilter.ViewModel;

		public PosPayDecisionItemsMasterDetailView()
		{
			Master = new PosPayDecisionItemsView();
			Detail = new PosPayDecisionItemsDetailView();
		}

		protected override void SetBindings()
		{
			base.SetBindings<PosPayDecisionItem, PosPayDecisionItemFilter>();

			Detail.ViewModel.SetBinding(ViewModels.PosPayDecisionItemsDetailViewModel.StatusProperty, new Binding("Status") {Source = Master.ViewModel, Mode = BindingMode.OneWay});
			Detail.ViewModel.SetBinding(ViewModels.PosPayDecisionItemsDetailViewModel.InitialDataProperty, new Binding("InitialData") {Source = Master.ViewModel, Mode = BindingMode.OneWay});
			// Two-way, so counts changed in the detail view model flow back to the master, unlike
			// the two one-way bindings above.
			Detail.ViewModel.SetBinding(ViewModels.PosPayDecisionItemsDetailViewModel.RemainingCountProperty, new Binding("RemainingCount") {Source = Master.ViewModel, Mode = BindingMode.TwoWay});
		}
	}
}
