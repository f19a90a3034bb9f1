/*
 * Android side of the device helper: it reads package, build, display, network, camera and
 * accessibility state from the application context and opens other apps through intents. It also
 * sets and clears the web views' session cookie and forces the orientation of the current Forms
 * activity. GetDiagnosticData gathers several of the other members into one record. The device id
 * comes from the shared DeviceSettings held by DependencyService. Each query asks the system again
 * on every call; the class keeps no state besides the OrientationChanged subscribers.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views.Accessibility;
using Android.Webkit;
using Shared.Core;
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Service.Request;
using Xamarin.Forms;
using DeviceOrientation = Shared.Core.Models.DeviceOrientation;

[assembly: Dependency(typeof(Shared.Droid.Services.DeviceHelper))]

namespace Shared.Droid.Services
{
	public class DeviceHelper : IDeviceHelper
	{
		public event EventHandler<OrientationChangeEventArgs> OrientationChanged;

		/// <summary>
		/// The application context lives as long as the process. Activities started from it need
		/// the NewTask flag, which every intent below adds.
		/// </summary>
		private static Context Context => Android.App.Application.Context;

		/// <summary>
		/// The activity Forms was initialised with; when it is not an Activity, ForceOrientation
		/// does nothing.
		/// </summary>
		private static Activity CurrentActivity => Forms.Context as Activity;

		public string AppIdentifier => Context.PackageName;

		public string GetUserAgent()
		{
			var version = Context.PackageManager.GetPackageInfo(Context.PackageName, 0).VersionName;
			// For example, Android release "13", model "Pixel 7", package "app.id" and version
			// "2.1" give "Mozilla/5.0 (Linux; Android 13; Pixel 7) app.id/2.1".
			return $"Mozilla/5.0 (Linux; Android {Build.VERSION.Release}; {Build.Model}) {AppIdentifier}/{version}";
		}

		public IDiagnosticData GetDiagnosticData()
		{
			var metrics = Context.Resources.DisplayMetrics;
			var data = new DiagnosticData
			{
				Platform = Device.RuntimePlatform,
				AppVersion = Context.PackageManager.GetPackageInfo(Context.PackageName, 0).VersionName,
				OsVersion = $"Android {Build.VERSION.Release} (API {(int)Build.VERSION.SdkInt})",
				DeviceType = $"{Build.Manufacturer} {Build.Model}"
			};
			// For example, a 1080 by 2400 pixel screen at 420 dpi is recorded as "1080x2400 @
			// 420dpi".
			data.AddProperty("Screen", $"{metrics.WidthPixels}x{metrics.HeightPixels} @ {metrics.DensityDpi}dpi");
			data.AddProperty("Network", NetworkStatus.ToString());
			data.AddProperty("Camera", CameraStatus.ToString());
			data.AddProperty("ScreenReader", IsScreenReaderActive.ToString());
			return data;
		}

		public string GetDeviceId()
		{
			return DependencyService.Get<DeviceSettings>().DeviceID;
		}

		/// <summary>
		/// Android has no app-level proxy setting to hand over; requests go direct.
		/// </summary>
		public IWebProxy GetWebProxy()
		{
			return null;
		}

		public void ForceOrientation(DeviceOrientation deviceOrientation)
		{
			var activity = CurrentActivity;
			if (activity == null)
				return;

			// The orientation is read before and after the request, and the event fires only when
			// the two readings differ.
			var oldOrientation = GetOrientation();
			// The upside-down and left or right variants fold into plain portrait and landscape;
			// any other value hands the choice back to the system.
			switch (deviceOrientation)
			{
				case DeviceOrientation.Portrait:
				case DeviceOrientation.PortraitUpsideDown:
					activity.RequestedOrientation = ScreenOrientation.Portrait;
					break;
				case DeviceOrientation.Landscape:
				case DeviceOrientation.LandscapeLeft:
				case DeviceOrientation.LandscapeRight:
					activity.RequestedOrientation = ScreenOrientation.Landscape;
					break;
				default:
					activity.RequestedOrientation = ScreenOrientation.Unspecified;
					break;
			}

			var newOrientation = GetOrientation();
			if (newOrientation != oldOrientation)
				OrientationChanged?.Invoke(this, new OrientationChangeEventArgs { OldOrientation = oldOrientation, NewOrientation = newOrientation });
		}

		public DeviceOrientation GetOrientation()
		{
			// Any configuration orientation other than portrait or landscape is reported as
			// Unknown.
			switch (Context.Resources.Configuration.Orientation)
			{
				case Android.Content.Res.Orientation.Portrait:
					return DeviceOrientation.Portrait;
				case Android.Content.Res.Orientation.Landscape:
					return DeviceOrientation.Landscape;
				default:
					return DeviceOrientation.Unknown;
			}
		}

		/// <summary>
		/// Hands the session cookie of the signed-on session to the web views.
		/// </summary>
		public void SetSessionCookie()
		{
			var session = App.Current?.Session;
			// Nothing is set without a session, a cookie name and a session id.
			if (session == null || string.IsNullOrEmpty(session.CookieName) || string.IsNullOrEmpty(session.SessionId))
				return;

			// The cookie is scoped to the session's base URL with path "/", so every page under it
			// sends it. Flush writes the cookie store to persistent storage.
			CookieManager.Instance.SetCookie(session.BaseUrl, $"{session.CookieName}={session.SessionId}; path=/");
			CookieManager.Instance.Flush();
		}

		public void ClearSessionCookie()
		{
			// Removes every cookie the web views hold, not only the session cookie.
			CookieManager.Instance.RemoveAllCookies(null);
			CookieManager.Instance.Flush();
		}

		public NetworkStatus NetworkStatus
		{
			get
			{
				var connectivityManager = (ConnectivityManager)Context.GetSystemService(Context.ConnectivityService);
				var networkInfo = connectivityManager?.ActiveNetworkInfo;
				// Offline when there is no active network or it is not connected.
				return networkInfo != null && networkInfo.IsConnected ? NetworkStatus.Available : NetworkStatus.Offline;
			}
		}

		/// <summary>
		/// Allowed means at least one camera exists on the device.
		/// </summary>
		public CameraStatus CameraStatus => Android.Hardware.Camera.NumberOfCameras > 0 ? CameraStatus.Allowed : CameraStatus.None;

		public void OpenMailClient(BridgeActionTask task)
		{
			// The task's request URI is handed to whichever app handles ACTION_SENDTO for it, such
			// as a mail app for a mailto URI.
			var intent = new Intent(Intent.ActionSendto, Android.Net.Uri.Parse(task.RequestUri.ToString()));
			intent.AddFlags(ActivityFlags.NewTask);
			Context.StartActivity(intent);
		}

		/// <summary>
		/// Opens the installed app named by the "nm" parameter; false when no such app is installed.
		/// </summary>
		public Task<bool> OpenApp(BridgeActionTask task)
		{
			// A missing or empty "nm" parameter returns false without starting anything.
			if (!task.Parameters.TryGetValue("nm", out var packageName) || string.IsNullOrEmpty(packageName))
				return Task.FromResult(false);

			// Null when the package is not installed or has no launcher activity.
			var intent = Context.PackageManager.GetLaunchIntentForPackage(packageName);
			if (intent == null)
				return Task.FromResult(false);

			intent.AddFlags(ActivityFlags.NewTask);
			Context.StartActivity(intent);
			return Task.FromResult(true);
		}

		public void OpenAppStore(BridgeActionTask task)
		{
			var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(task.RequestUri.ToString()));
			intent.AddFlags(ActivityFlags.NewTask);
			Context.StartActivity(intent);
		}

		public void CallPhoneNumber(BridgeActionTask task)
		{
			// ACTION_DIAL opens the dialer with the number filled in; the user still places the
			// call.
			var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(task.RequestUri.ToString()));
			intent.AddFlags(ActivityFlags.NewTask);
			Context.StartActivity(intent);
		}

		/// <summary>
		/// Android draws the app below the status bar and above the navigation bar, so nothing needs
		/// to be kept clear.
		/// </summary>
		public Thickness GetWindowSafeOffsets()
		{
			return new Thickness(0);
		}

		/// <summary>
		/// The screen size in device-independent units.
		/// </summary>
		public Size GetDisplayMetrics()
		{
			var metrics = Context.Resources.DisplayMetrics;
			// Pixels are divided by the density scale. For example, 1080 pixels at density 2.625
			// gives about 411.4 units.
			return new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
		}

		/// <summary>
		/// The soft keyboard belongs to the focused input; taking the focus away closes it.
		/// </summary>
		public void DismissKeyboard()
		{
			var page = Xamarin.Forms.Application.Current?.MainPage;
			if (page == null)
				return;

			// Covers the main page and every modal page, walks each one's logical children, and
			// unfocuses each focused visual element.
			foreach (var element in new[] { page }.Concat(page.Navigation.ModalStack).SelectMany(p => new Element[] { p }.Concat(Descendants(p))).OfType<VisualElement>().Where(e => e.IsFocused))
				element.Unfocus();
		}

		public Task<bool> AuthorizeCameraUseAsync(Action callback = null)
		{
			// Completes at once; the callback runs only when a camera exists.
			var allowed = CameraStatus == CameraStatus.Allowed;
			if (allowed)
				callback?.Invoke();
			return Task.FromResult(allowed);
		}

		public bool IsScreenReaderActive
		{
			get
			{
				var accessibilityManager = (AccessibilityManager)Context.GetSystemService(Context.AccessibilityService);
				// Counts as active only when accessibility is enabled and touch exploration is on
				// as well.
				return accessibilityManager != null && accessibilityManager.IsEnabled && accessibilityManager.IsTouchExplorationEnabled;
			}
		}

		/// <summary>
		/// Depth-first: each child comes before its own descendants, and the element itself is not
		/// included.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<Element> Descendants(Element element)
		{
			foreach (var child in ((IElementController)element).LogicalChildren)
			{
				yield return child;
				foreach (var descendant in Descendants(child))
					yield return descendant;
			}
		}
	}
}
