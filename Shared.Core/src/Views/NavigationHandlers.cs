namespace Shared.Core.Views
{
    /// <summary>
    /// Raised by HybridWebView once a page has loaded (Navigated) or starts to load (Navigating).
    /// </summary>
    public delegate void NavigatedHandler();

    public delegate void NavigatingHandler();
}
