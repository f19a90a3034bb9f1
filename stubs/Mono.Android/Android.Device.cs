// Stand-in for the device parts of Mono.Android that the platform project (007) calls: intents to other
// apps, the app's private files dir, package info, screen metrics and orientation, connectivity,
// accessibility and build info. Not the real library.
// The device's data partition is $ANDROID_DATA (default: <temp>/android-data); an app's private files
// are under <data>/data/<package>/files. The package is the launched app's assembly name, lower case.
// No other app is installed here: intents for other apps (view, dial, send-to, market) go nowhere and keep
// neither action nor data, and PackageManager knows only this app.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using Android.Runtime;

namespace Android.Content
{
	public partial class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionMain = "android.intent.action.MAIN";

		public Intent (string action) { }

		public Intent (string action, Android.Net.Uri uri) { }

		public Intent SetFlags (ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}
	}

	public partial class Context
	{
		public const string ConnectivityService = "connectivity";
		public const string AccessibilityService = "accessibility";

		public virtual string PackageName => Android.App.Application.PackageNameOfApp;

		/// <summary>The app's private files directory (created on first use).</summary>
		public virtual Java.IO.File FilesDir
		{
			get {
				string data = Environment.GetEnvironmentVariable ("ANDROID_DATA");
				if (string.IsNullOrEmpty (data))
					data = Path.Combine (Path.GetTempPath (), "android-data");
				var dir = Path.Combine (data, "data", PackageName, "files");
				Directory.CreateDirectory (dir);
				return new Java.IO.File (dir);
			}
		}

		public virtual Android.Content.PM.PackageManager PackageManager => new Android.Content.PM.PackageManager (PackageName);

		public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;

		public virtual object GetSystemService (string name)
		{
			switch (name) {
			case ConnectivityService:
				return new Android.Net.ConnectivityManager ();
			case AccessibilityService:
				return new Android.Views.Accessibility.AccessibilityManager ();
			default:
				return null;
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
	}

	public class PackageInfo
	{
		public string VersionName { get; set; }
	}

	public class PackageManager
	{
		readonly string ownPackage;

		internal PackageManager (string ownPackage) { this.ownPackage = ownPackage; }

		/// <summary>The launch intent of an installed package; only this app is installed, so other packages give null.</summary>
		public Intent GetLaunchIntentForPackage (string packageName)
		{
			if (packageName != ownPackage)
				return null;
			var launcher = Android.App.Application.LauncherActivity;
			return launcher != null ? new Intent (Android.App.Application.Context, launcher) : new Intent (Intent.ActionMain);
		}

		public PackageInfo GetPackageInfo (string packageName, int flags)
		{
			if (packageName != ownPackage)
				throw new NameNotFoundException (packageName);
			var version = Android.App.Application.LauncherActivity?.Assembly.GetName ().Version ?? new Version (1, 0);
			return new PackageInfo { VersionName = version.ToString (3) };
		}

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException (string name) : base (name) { }
		}
	}
}

namespace Android.Content.Res
{
	public enum Orientation
	{
		Portrait = 1,
		Landscape = 2,
	}

	public class Configuration
	{
		public Orientation Orientation { get; set; }
	}

	/// <summary>The device's screen: a 1080 x 2340 px phone panel at 420 dpi, portrait until an activity asks for landscape.</summary>
	public class Resources
	{
		public static Resources System { get; } = new Resources ();

		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 2340, DensityDpi = 420, Density = 420 / 160f };

		public Configuration Configuration { get; } = new Configuration { Orientation = Orientation.Portrait };

		internal void Rotate (Orientation orientation)
		{
			if (orientation == Configuration.Orientation)
				return;
			Configuration.Orientation = orientation;
			int w = DisplayMetrics.WidthPixels, h = DisplayMetrics.HeightPixels;
			DisplayMetrics.WidthPixels = h;
			DisplayMetrics.HeightPixels = w;
		}
	}
}

namespace Android.Util
{
	public class DisplayMetrics
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public int DensityDpi { get; set; }
		public float Density { get; set; }
	}
}

namespace Android.App
{
	public partial class Activity
	{
		/// <summary>Asking for portrait or landscape turns the screen that way (the app only sets it).</summary>
		public virtual Android.Content.PM.ScreenOrientation RequestedOrientation
		{
			set {
				if (value == Android.Content.PM.ScreenOrientation.Portrait)
					Android.Content.Res.Resources.System.Rotate (Android.Content.Res.Orientation.Portrait);
				else if (value == Android.Content.PM.ScreenOrientation.Landscape)
					Android.Content.Res.Resources.System.Rotate (Android.Content.Res.Orientation.Landscape);
			}
		}
	}

	public partial class Application
	{
		/// <summary>The MainLauncher activity of the app (the one with [Activity(MainLauncher = true)] in the launched assembly).</summary>
		internal static Type LauncherActivity
		{
			get {
				Type first;
				lock (running)
					first = running.Count > 0 ? running[0].GetType () : null;
				var assembly = first?.Assembly;
				if (assembly == null)
					return null;
				return assembly.GetTypes ().FirstOrDefault (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true) ?? first;
			}
		}

		internal static string PackageNameOfApp => (LauncherActivity?.Assembly.GetName ().Name ?? "app").ToLowerInvariant ();
	}
}

namespace Android.OS
{
	public static class Build
	{
		/// <summary>The hardware is the host machine.</summary>
		public static string Manufacturer => "Generic";

		public static string Model => Environment.MachineName;

		public static class VERSION
		{
			public static string Release => Environment.OSVersion.Version.ToString ();

			/// <summary>The API level of the platform this binding targets (Android 13).</summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
		}
	}

	public enum BuildVersionCodes
	{
		Tiramisu = 33,
	}
}

namespace Android.Net
{
	/// <summary>Only handed to intents for other apps, which keep nothing of it.</summary>
	public sealed class Uri
	{
		Uri () { }

		public static Uri Parse (string uriString) => new Uri ();
	}

	public class NetworkInfo
	{
		internal NetworkInfo (bool connected) { IsConnected = connected; }

		public bool IsConnected { get; }
	}

	/// <summary>The host's network: connected while any interface other than loopback is up.</summary>
	public class ConnectivityManager
	{
		public NetworkInfo ActiveNetworkInfo => NetworkInterface.GetIsNetworkAvailable () ? new NetworkInfo (true) : null;
	}
}

namespace Android.Views.Accessibility
{
	/// <summary>No accessibility service (screen reader) runs on this device.</summary>
	public class AccessibilityManager
	{
		public bool IsEnabled => false;

		public bool IsTouchExplorationEnabled => false;
	}
}

namespace Java.IO
{
	public class File
	{
		public File (string path) { AbsolutePath = Path.GetFullPath (path); }

		public string AbsolutePath { get; }
	}
}

namespace Java.Util
{
	/// <summary>The device's locale is the host's culture (en_US when the host has none).</summary>
	public sealed class Locale
	{
		readonly string language, country;

		Locale (string language, string country)
		{
			this.language = language;
			this.country = country;
		}

		public static Locale Default
		{
			get {
				var culture = System.Globalization.CultureInfo.CurrentCulture;
				if (string.IsNullOrEmpty (culture.Name))
					return new Locale ("en", "US");
				var parts = culture.Name.Split ('-');
				return new Locale (parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
			}
		}

		public override string ToString () => country.Length > 0 ? language + "_" + country : language;
	}
}
