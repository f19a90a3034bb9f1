/*
 * Navigation states of a hybrid web view, where Navigating is 0, the default.
 */
namespace Shared.Core.Models
{
    public enum HybridWebViewStatus
    {
        Navigating,
        Navigated
    }
}
