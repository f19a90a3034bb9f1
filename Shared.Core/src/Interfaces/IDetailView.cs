/*
 * Navigation view that adds a settable IsShowing flag for detail views.
 */
namespace Shared.Core.Interfaces
{
    public interface IDetailView<out TViewModel> : INavigationView<TViewModel> where TViewModel : class
    {
        bool IsShowing { get; set; }
    }
}
