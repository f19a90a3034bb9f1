using Xamarin.Forms;

namespace Shared.Core.Effects
{
	/// <summary>
	/// Asks the platform to keep the element's content inside the device's safe area. A platform
	/// project supplies it by exporting an effect named "SafeAreaEffect" under the "Shared"
	/// resolution group; without one the effect does nothing.
	/// </summary>
	public class SafeAreaEffect : RoutingEffect
	{
		public SafeAreaEffect() : base("Shared.SafeAreaEffect")
		{
		}
	}
}
