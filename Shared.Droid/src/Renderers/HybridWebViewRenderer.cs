/*
 * Renders a HybridWebView as an Android WebView with JavaScript and DOM storage turned on.
 * OnElementChanged wires the element to the web view both ways: the element's EvalHandler runs
 * script in the web view and its Refreshing event reloads the page. The nested client reports
 * navigation back and lets the element take over bridge URLs. Load runs when an element is
 * attached and again whenever its Uri or Source changes.
 */
using System.ComponentModel;
using Android.Content;
using Android.Webkit;
using Shared.Core.Views;
using Shared.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WebView = Android.Webkit.WebView;

[assembly: ExportRenderer(typeof(HybridWebView), typeof(HybridWebViewRenderer))]

namespace Shared.Droid.Renderers
{
	/// <summary>
	/// Shows a HybridWebView in an Android WebView: loads its Uri (or the address in Source), hands bridge URLs
	/// to the shared code and reports the page's start and end back to the element.
	/// </summary>
	public class HybridWebViewRenderer : ViewRenderer<HybridWebView, WebView>
	{
		public HybridWebViewRenderer(Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
		{
			base.OnElementChanged(e);

			// The old element is detached so its EvalHandler and Refreshing no longer reach this
			// renderer's web view.
			if (e.OldElement != null)
			{
				e.OldElement.EvalHandler = null;
				e.OldElement.Refreshing -= OnRefreshing;
			}

			if (e.NewElement == null)
				return;

			// The native web view is made once and kept when the renderer gets a new element; only
			// the user agent, the hooks and the load are redone.
			if (Control == null)
			{
				var webView = new WebView(Context);
				webView.Settings.JavaScriptEnabled = true;
				webView.Settings.DomStorageEnabled = true;
				webView.SetWebViewClient(new HybridWebViewClient(this));
				SetNativeControl(webView);
			}

			Control.Settings.UserAgentString = e.NewElement.UserAgent;
			// The web view must be called on the UI thread, and Control may be gone by the time
			// the posted action runs, hence the null check.
			e.NewElement.EvalHandler = (sender, script) => Device.BeginInvokeOnMainThread(() => Control?.EvaluateJavascript(script, null));
			e.NewElement.Refreshing += OnRefreshing;
			Load();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == HybridWebView.UriProperty.PropertyName || e.PropertyName == HybridWebView.SourceProperty.PropertyName)
				Load();
		}

		private void Load()
		{
			// The layout managers put the page's address in Source.
			var url = string.IsNullOrEmpty(Element.Uri) ? Element.Source : Element.Uri;
			// Uri wins over Source. For example, an empty Uri with Source set loads Source; when
			// both are empty nothing is loaded and the current page stays.
			if (!string.IsNullOrEmpty(url))
				Control.LoadUrl(url);
		}

		private void OnRefreshing(object sender, System.EventArgs e)
		{
			Control?.Reload();
		}

		private class HybridWebViewClient : WebViewClient
		{
			private readonly HybridWebViewRenderer _renderer;

			public HybridWebViewClient(HybridWebViewRenderer renderer)
			{
				_renderer = renderer;
			}

			/// <summary>
			/// Returning true stops the web view from loading the URL itself. The element decides,
			/// and with no element attached the load goes ahead.
			/// </summary>
			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				return _renderer.Element != null && _renderer.Element.OverridePageLoad(url);
			}

			public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
			{
				var element = _renderer.Element;
				if (element == null)
					return;
				element.IsLoading = true;
				element.OnNavigating();
			}

			public override void OnPageFinished(WebView view, string url)
			{
				var element = _renderer.Element;
				if (element == null)
					return;
				element.IsLoading = false;
				// The title is read when the page has finished loading, once the document has set
				// it.
				element.Title = view.Title;
				element.OnNavigated();
			}
		}
	}
}
