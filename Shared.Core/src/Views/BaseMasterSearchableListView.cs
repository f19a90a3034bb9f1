/*
 * Searchable list master view. SearchFilter is virtual and get-only and returns null unless a
 * subclass overrides it, and WidthRequest forwards as in its base.
 */
using System.Runtime.CompilerServices;
using Shared.Core.Interfaces;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class BaseMasterSearchableListView<TViewModel> : BaseMasterListView<TViewModel>, IMasterSearchableListView<TViewModel> where TViewModel : class
    {
        public virtual INavigationView<BindableObject> SearchFilter { get; }

        double INavigationView<TViewModel>.WidthRequest { get => base.WidthRequest; set => base.WidthRequest = value; }
    }
}
