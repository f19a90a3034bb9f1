/*
 * Extends a navigation view with a settable IsShowing flag.
 */
namespace Shared.Core.Interfaces
{
    public interface IMasterView<out TViewModel> : INavigationView<TViewModel>
        where TViewModel : class
    {
        bool IsShowing { get; set; }
    }
}
