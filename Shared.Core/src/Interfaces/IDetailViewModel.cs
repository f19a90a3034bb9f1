/*
 * Navigation view model exposing a master-detail toggle as a command and a method, along with a
 * MasterDetailToggled event and its handler.
 */
using System;
using System.Windows.Input;

namespace Shared.Core.Interfaces
{
    public interface IDetailViewModel : INavigationViewModel
    {
        ICommand ToggleMasterDetailCommand { get; set; }

        event EventHandler MasterDetailToggled;

        void OnMasterDetailToggled(object sender, EventArgs e);

        void ToggleMasterDetail();
    }
}
