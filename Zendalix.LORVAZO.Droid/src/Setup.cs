/*
 * Configures an Android app's dependency container and its launch activity: Setup adds core
 * services, then platform services, after the shared base registrations. MainActivity supplies
 * customer settings and this Setup in its constructor, and initializes Xamarin.Forms before the
 * base OnCreate runs.
 */
using Android.App;
using Android.Content.PM;
using Autofac;
using Zendalix.LORVAZO.Core.Services;
using Shared.Droid;
using Shared.Core.Interfaces;
using Zendalix.LORVAZO.Core;

namespace Zendalix.LORVAZO.Droid
{
	public class Setup : Shared.Droid.Setup
	{
		protected override void RegisterDependencies(ContainerBuilder builder)
		{
			// With Autofac, the last registration of a service wins by default, so platform
			// registrations here can override core or base ones.
			base.RegisterDependencies(builder);

			// Core services
			Core.Services.ServiceRegistrar.Register(builder);

			// Platform services
			Services.ServiceRegistrar.Register(builder);
		}
	}

	[Activity(Label = "LORVAZO Pos Pay", Icon = "@drawable/icon", MainLauncher = false, Exported = false, Theme = "@style/Theme.Main", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class MainActivity : Shared.Droid.MainActivity
	{
		public MainActivity()
		{
			Settings = new Core.CustomerSettings();
			Setup = new Setup();
		}

		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			Xamarin.Forms.Forms.Init(this, bundle);

			base.OnCreate(bundle);
		}
	}
}
