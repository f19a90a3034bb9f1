/*
 * Declares a search filter view model: its filter model plus commands to toggle and clear the
 * filters.
 */
using System.Windows.Input;
using Shared.Core.Models;


namespace Shared.Core.Interfaces
{
    public interface ISearchFilterViewModel<TFilter>
    {
        ICommand ToggleFilterCommand { get; set; }
        ICommand ClearFiltersCommand { get; set; }
        TFilter Model { get; set; }
    }
}
