// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): Forms.Init installs
// Forms' platform services over the Mono.Android stand-in. It draws nothing. Not the real library.
using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
	public static class Forms
	{
		static bool s_initialized;

		public static Context Context { get; private set; }

		/// <summary>
		/// Installs the platform services (main-thread dispatch on the main looper, timers, ticker,
		/// RuntimePlatform Android), the idiom and screen info, and registers the exported renderers and
		/// the [assembly: Dependency] types of the loaded assemblies.
		/// </summary>
		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			if (s_initialized)
				return;

			Device.PlatformServices = new AndroidPlatformServices(activity);
			var info = new AndroidDeviceInfo();
			Device.Info = info;
			// Forms' rule on Android: a smallest screen side under 600 dp is a phone.
			Device.SetIdiom(Math.Min(info.ScaledScreenSize.Width, info.ScaledScreenSize.Height) < 600 ? TargetIdiom.Phone : TargetIdiom.Tablet);
			Device.SetFlowDirection(FlowDirection.LeftToRight);

			// Scans Device.GetAssemblies() for ExportRenderer attributes and hands the same assemblies
			// to DependencyService, which registers their [assembly: Dependency] types.
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
			s_initialized = true;
		}
	}
}
