/*
 * List master view with no behaviour of its own; it only re-implements INavigationView's
 * WidthRequest against the element's.
 */
using Shared.Core.Interfaces;
using Shared.Core.Resources;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class BaseMasterListView<TViewModel> : BaseMasterView<TViewModel>, IMasterListView<TViewModel> where TViewModel : class 
    {
        double INavigationView<TViewModel>.WidthRequest { get => base.WidthRequest; set => base.WidthRequest = value; }
    }
}
