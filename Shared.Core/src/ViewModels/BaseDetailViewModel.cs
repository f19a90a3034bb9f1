/*
 * Gives detail views a visibility flag, default hidden, and a toggle that runs a bound command and
 * then tells subscribers.
 */
using Shared.Core.Interfaces;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
  public class BaseDetailViewModel : BaseViewModel, IDetailViewModel
  {
    public bool IsShowing
    {
      get => (bool)GetValue(IsShowingProperty);
      set => SetValue(IsShowingProperty, value);
    }
    
    public static readonly BindableProperty IsShowingProperty = 
      BindableProperty.Create(nameof(IsShowing), 
        typeof(bool), 
        typeof(BaseDetailViewModel), 
        false);
    
    public ICommand ToggleMasterDetailCommand { get; set; }
    
    /// <summary>
    /// Backing delegate for MasterDetailToggled; it is raised only from ToggleMasterDetail.
    /// </summary>
    private event EventHandler _masterDetailToggled;
    public event EventHandler MasterDetailToggled
    {
      add => _masterDetailToggled += value;
      remove => _masterDetailToggled -= value;
    }
    
    public virtual void OnMasterDetailToggled(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Raises the event only after the command has run, so nothing is raised when the command is
    /// missing or refuses; the event arguments are null.
    /// </summary>
    public void ToggleMasterDetail()
    {
      if (ToggleMasterDetailCommand != null && ToggleMasterDetailCommand.CanExecute(null))
      {
        ToggleMasterDetailCommand.Execute(null);
        _masterDetailToggled?.Invoke(this, null);
      }
    }
  }
}
