// Stand-in for Android.Webkit of Mono.Android (WebView, WebViewClient, CookieManager): not the real library.
// A WebView fetches its URL over HTTP(S) off the main thread, sending the CookieManager's cookies for
// the URL and keeping the cookies the server sets. It reports the page's start and end to its
// WebViewClient on the main looper, asks the client about each redirect, and keeps the page's HTML and
// title. It runs no JavaScript and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.Graphics
{
	public class Bitmap
	{
	}
}

namespace Android.Webkit
{
	public class CookieManager
	{
		readonly Dictionary<string, Dictionary<string, string>> cookiesByHost = new Dictionary<string, Dictionary<string, string>> (StringComparer.OrdinalIgnoreCase);

		public static CookieManager Instance { get; } = new CookieManager ();

		static string HostOf (string url) => System.Uri.TryCreate (url, UriKind.Absolute, out var uri) ? uri.Host : url;

		/// <summary>Sets one cookie ("name=value; attributes") for the URL's host.</summary>
		public void SetCookie (string url, string value)
		{
			var pair = value.Split (';')[0];
			int eq = pair.IndexOf ('=');
			if (eq <= 0)
				return;
			lock (cookiesByHost) {
				var host = HostOf (url);
				if (!cookiesByHost.TryGetValue (host, out var cookies))
					cookiesByHost[host] = cookies = new Dictionary<string, string> ();
				cookies[pair.Substring (0, eq).Trim ()] = pair.Substring (eq + 1).Trim ();
			}
		}

		/// <summary>The cookies for the URL's host as a Cookie header ("a=1; b=2"), or null when there are none.</summary>
		public string GetCookie (string url)
		{
			lock (cookiesByHost) {
				if (!cookiesByHost.TryGetValue (HostOf (url), out var cookies) || cookies.Count == 0)
					return null;
				return string.Join ("; ", cookies.Select (c => c.Key + "=" + c.Value));
			}
		}

		/// <summary>The app passes no callback.</summary>
		public void RemoveAllCookies (IValueCallback callback)
		{
			lock (cookiesByHost)
				cookiesByHost.Clear ();
		}

		public void Flush ()
		{
		}
	}

	public interface IValueCallback
	{
	}

	public class WebViewClient
	{
		public virtual bool ShouldOverrideUrlLoading (WebView view, string url) => false;

		public virtual void OnPageStarted (WebView view, string url, Android.Graphics.Bitmap favicon) { }

		public virtual void OnPageFinished (WebView view, string url) { }
	}

	public class WebSettings
	{
		public string UserAgentString { get; set; }

		public bool JavaScriptEnabled { get; set; }

		public bool DomStorageEnabled { get; set; }
	}

	public class WebView : Java.Lang.Object
	{
		static readonly HttpClient http = new HttpClient (new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false });
		readonly Handler main = new Handler (Looper.MainLooper);
		WebViewClient client = new WebViewClient ();
		int loadNumber;

		public WebView (Context context) { }

		public WebSettings Settings { get; } = new WebSettings ();

		public string Url { get; private set; }

		public string Title { get; private set; }

		/// <summary>The HTML of the page last loaded (stand-in only: what a phone would draw).</summary>
		public string PageHtml { get; private set; }

		public void SetWebViewClient (WebViewClient webViewClient) => client = webViewClient ?? new WebViewClient ();

		/// <summary>A user's tap on a link of the page (stand-in only: what a phone's touch does): the client may take the address, else it loads.</summary>
		public void TapLink (string href)
		{
			var url = new System.Uri (new System.Uri (Url), System.Net.WebUtility.HtmlDecode (href)).ToString ();
			if (!client.ShouldOverrideUrlLoading (this, url))
				LoadUrl (url);
		}

		public void Reload ()
		{
			if (Url != null)
				LoadUrl (Url);
		}

		public void LoadUrl (string url)
		{
			int load = ++loadNumber;
			Task.Run (() => Fetch (url, load));
		}

		/// <summary>No JavaScript engine runs here; the app passes no result callback.</summary>
		public void EvaluateJavascript (string script, IValueCallback resultCallback) { }

		void ShowPage (string url, string html)
		{
			Url = url;
			PageHtml = html;
			var title = html == null ? null : Regex.Match (html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Title = title != null && title.Success ? System.Net.WebUtility.HtmlDecode (title.Groups[1].Value.Trim ()) : url;
		}

		async Task Fetch (string url, int load)
		{
			var cookies = CookieManager.Instance;
			PostIfCurrent (load, () => client.OnPageStarted (this, url, null));
			try {
				for (int redirects = 0; ; redirects++) {
					var request = new HttpRequestMessage (HttpMethod.Get, url);
					var cookie = cookies.GetCookie (url);
					if (cookie != null)
						request.Headers.TryAddWithoutValidation ("Cookie", cookie);
					if (!string.IsNullOrEmpty (Settings.UserAgentString))
						request.Headers.TryAddWithoutValidation ("User-Agent", Settings.UserAgentString);
					using (var response = await http.SendAsync (request).ConfigureAwait (false)) {
						if (response.Headers.TryGetValues ("Set-Cookie", out var setCookies))
							foreach (var setCookie in setCookies)
								cookies.SetCookie (url, setCookie);
						var location = response.Headers.Location;
						if ((int) response.StatusCode >= 300 && (int) response.StatusCode < 400 && location != null && redirects < 20) {
							var next = new System.Uri (new System.Uri (url), location).ToString ();
							var overridden = new TaskCompletionSource<bool> ();
							main.Post (() => overridden.SetResult (load == loadNumber && client.ShouldOverrideUrlLoading (this, next)));
							if (await overridden.Task.ConfigureAwait (false) || load != loadNumber)
								return;
							url = next;
							continue;
						}
						var html = await response.Content.ReadAsStringAsync ().ConfigureAwait (false);
						var finalUrl = url;
						PostIfCurrent (load, () => {
							ShowPage (finalUrl, html);
							client.OnPageFinished (this, finalUrl);
						});
						return;
					}
				}
			} catch (Exception) {
				var failed = url;
				PostIfCurrent (load, () => {
					ShowPage (failed, null);
					client.OnPageFinished (this, failed);
				});
			}
		}

		void PostIfCurrent (int load, Action action)
		{
			main.Post (() => {
				if (load == loadNumber)
					action ();
			});
		}
	}
}
