/*
 * Adds master-detail toggling to a navigation view model; OnMasterDetailToggled has the
 * EventHandler signature, so it can be attached directly to events.
 */
using System;
using System.Windows.Input;

namespace Shared.Core.Interfaces
{
    public interface IMasterViewModel : INavigationViewModel
    {
        ICommand ToggleMasterDetailCommand { get; set; }
        event EventHandler MasterDetailToggled;
        void OnMasterDetailToggled(object sender, EventArgs e);
        void ToggleMasterDetail();
    }
}
