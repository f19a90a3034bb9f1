/*
 * Adds search to the list-to-carousel coupling. Master is hidden as the searchable list interface,
 * and after the list bindings for TItem run, the detail view model's SearchModel is bound two-way
 * to the master's. A search model set on either side therefore reaches the other.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Interfaces;
using Shared.Core.Resources;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class MasterDetailSearchableListCarouselView : MasterDetailListCarouselView
    {
        public new IMasterSearchableListView<BindableObject> Master { get => (IMasterSearchableListView<BindableObject>)base.Master; set => base.Master = value; }

        protected virtual void SetBindings<TItem, TFilter>() where TItem : class, IKeyedModel where TFilter : class
        {
            base.SetBindings<TItem>();

            var searchModelBinding = new Binding(nameof(ISearchableListViewServices<BindableObject, BindableObject>.SearchModel)) { Source = Master.ViewModel, Mode = BindingMode.TwoWay };
            Detail.ViewModel.SetBinding(BaseDetailSearchableCarouselViewModel<TItem, TFilter>.SearchModelProperty, searchModelBinding);
        }
    }
}
