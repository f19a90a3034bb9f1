/*
 * Pairs a decision-item list with a detail pane and links their view models through bindings. The
 * constructor creates both views; SetBindings runs the base generic setup, then gives the master
 * the detail's pay and return commands, and gives the detail the master's status, initial data and
 * remaining count.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.State;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class AchPosPayDecisionItemsMasterDetailView : MasterDetailSearchableListCarouselView
    {
        /// <summary>
        /// The explicit cast throws if the master's filter view model is some other type.
        /// </summary>
        public ISearchFilterViewModel<AchPosPayDecisionItemFilter> SearchFilter
            => (ISearchFilterViewModel<AchPosPayDecisionItemFilter>) Master.SearchFilter.ViewModel;

        public AchPosPayDecisionItemsMasterDetailView()
        {
            // The bindings in SetBindings read both view models, so these views must be set first.
            Master = new AchPosPayDecisionItemsView();
            Detail = new AchPosPayDecisionItemsDetailView();
        }

        protected override void SetBindings()
        {
            base.SetBindings<AchPosPayDecisionItem, AchPosPayDecisionItemFilter>();

			// The binding is OneWay from the detail, so the master's item commands run the
			// detail's pay and return logic.
			Master.ViewModel.SetBinding(AchPosPayDecisionItemsViewModel.PayDecisionItemCommandProperty,
                new Binding(nameof(AchPosPayDecisionItemsDetailViewModel.PayDecisionItemCommand))
                {
                    Mode = BindingMode.OneWay,
                    Source = Detail.ViewModel
                }
			);

			Master.ViewModel.SetBinding(AchPosPayDecisionItemsViewModel.ReturnDecisionItemCommandProperty,
				new Binding(nameof(AchPosPayDecisionItemsDetailViewModel.ReturnDecisionItemCommand))
				{
					Mode = BindingMode.OneWay,
					Source = Detail.ViewModel
				}
			);

			Detail.ViewModel.SetBinding(AchPosPayDecisionItemsDetailViewModel.StatusProperty,
                new Binding(nameof(AchPosPayDecisionItemsViewModel.Status))
                {
                    Mode = BindingMode.OneWay,
                    Source = Master.ViewModel
                }
            );

            Detail.ViewModel.SetBinding(AchPosPayDecisionItemsDetailViewModel.InitialDataProperty,
                new Binding(nameof(AchPosPayDecisionItemsViewModel.InitialData))
                {
                    Mode = BindingMode.OneWay,
                    Source = Master.ViewModel
                }
            );

			// This binding is TwoWay, unlike the others, so a count changed in the detail flows
			// back to the master.
			Detail.ViewModel.SetBinding(AchPosPayDecisionItemsDetailViewModel.RemainingCountProperty,
				new Binding(nameof(AchPosPayDecisionItemsViewModel.RemainingCount))
				{
					Mode = BindingMode.TwoWay,
					Source = Master.ViewModel
				}
			);
		}
    }
}
