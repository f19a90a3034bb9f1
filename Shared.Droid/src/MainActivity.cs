using Android.OS;
using Shared.Core;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Shared.Droid
{
	/// <summary>
	/// The Forms activity of every Android app head. The head sets Settings and Setup in its
	/// constructor and initialises Forms before this OnCreate runs.
	/// </summary>
	public class MainActivity : FormsAppCompatActivity
	{
		public ICustomerSettings Settings { get; set; }

		public IAppSetup Setup { get; set; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// The device settings resolve the current environment from the customer's list, so they
			// need the customer settings before the App reads them.
			DependencyService.Get<DeviceSettings>()._customerSettings = Settings;

			LoadApplication(new App(Setup, Settings));
		}
	}
}
