/*
 * Declares a single call that reloads the layout's safe area; ILayoutManager exposes a
 * ReloadSafeAreaCommand.
 */
namespace Shared.Core.Interfaces
{
    public interface IMainLayout
    {
        void ReloadSafeArea();
    }
}
