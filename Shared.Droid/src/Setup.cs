using Autofac;
using Shared.Core;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Droid
{
	/// <summary>
	/// The Android app setup: the shared registrations, then the platform services. The platform
	/// services are the ones Forms' DependencyService holds, so Autofac and DependencyService hand out
	/// the same objects.
	/// </summary>
	public class Setup : AppSetup
	{
		protected override void RegisterDependencies(ContainerBuilder builder)
		{
			base.RegisterDependencies(builder);

			builder.Register(c => DependencyService.Get<IDeviceHelper>()).As<IDeviceHelper>();
			builder.Register(c => DependencyService.Get<DeviceSettings>() as IDeviceSettings).As<IDeviceSettings>();
			builder.Register(c => DependencyService.Get<ILocalize>()).As<ILocalize>();
		}
	}
}
