/*
 * Adds a search filter view, typed INavigationView<BindableObject>, to a master list view.
 */
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
    public interface IMasterSearchableListView<out TViewModel> : IMasterListView<TViewModel>
        where TViewModel : class
    {
        INavigationView<BindableObject> SearchFilter { get; }
    }
}
