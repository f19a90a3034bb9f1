/*
 * Couples a list master to a carousel detail by binding the detail view model's properties to
 * same-named members of the master view model, after the base bindings run. Master and Detail hide
 * the base properties and cast the stored values to the list and carousel interfaces. A stored
 * view of another type therefore throws InvalidCastException on read.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Interfaces;
using Shared.Core.Resources;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class MasterDetailListCarouselView : MasterDetailView
    {
        public new IMasterListView<BindableObject> Master { get => (IMasterListView<BindableObject>)base.Master; set => base.Master = value; }

        public new IDetailCarouselView<BindableObject> Detail { get => (IDetailCarouselView<BindableObject>)base.Detail; set => base.Detail = value; }

        /// <summary>
        /// TItem selects whose generic view model's bindable properties are the targets.
        /// Master.ViewModel and Detail.ViewModel must both be set before the call, because each
        /// binding captures the former as its source and the latter is dereferenced.
        /// </summary>
        protected virtual void SetBindings<TItem>() where TItem : class, IKeyedModel
        {
            base.SetBindings();

            var itemsSourceBinding = new Binding(nameof(IMasterListViewServices<BindableObject>.ItemsSource), BindingMode.OneWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(BaseDetailCarouselViewModel<TItem>.ItemsSourceProperty, itemsSourceBinding);

            // One-way: items and count flow only from the list to the carousel. The selection is
            // two-way, as the carousel sets its own when it settles, which would drop a one-way binding.
            var totalCountSourceBinding = new Binding(nameof(IMasterListViewServices<BindableObject>.TotalCount), BindingMode.OneWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(BaseDetailCarouselViewModel<TItem>.TotalCountProperty, totalCountSourceBinding);

            var selectedItemBinding = new Binding(nameof(IMasterListViewServices<BindableObject>.SelectedItem), BindingMode.TwoWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(BaseDetailCarouselViewModel<TItem>.SelectedItemProperty, selectedItemBinding);

            // Pager and the clear-items command are also two-way, so a value set on the carousel
            // side is written back to the master view model.
            var pagerBinding = new Binding(nameof(IMasterListViewServices<BindableObject>.Pager), BindingMode.TwoWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(BaseDetailCarouselViewModel<TItem>.PagerProperty, pagerBinding);

            var clearItemsSourceCommandBinding = new Binding(nameof(IMasterListViewServices<BindableObject>.ClearItemsSourceCommand), BindingMode.TwoWay) { Source = Master.ViewModel };
            Detail.ViewModel.SetBinding(BaseDetailCarouselViewModel<TItem>.ClearItemsSourceCommandProperty, clearItemsSourceCommandBinding);
            
        }
    }
}
