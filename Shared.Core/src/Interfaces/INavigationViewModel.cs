/*
 * Links a view model to its view, typed INavigationView<BindableObject>. It also carries
 * initialize and dispose commands, the current orientation and a DidInit flag like the view's own.
 */
using Shared.Core.Models;
using System.Windows.Input;
using Xamarin.Forms;


namespace Shared.Core.Interfaces
{
    public interface INavigationViewModel
    {
        INavigationView<BindableObject> View { get; set; }
        ICommand InitializeCommand { get; set; }
        ICommand DisposeCommand { get; set; }
        DeviceOrientation Orientation { get; set; }
        bool DidInit { get; set; }
    }
}
