using System.Globalization;
using System.Threading;
using Shared.Core.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(Shared.Droid.Services.Localize))]

namespace Shared.Droid.Services
{
	public class Localize : ILocalize
	{
		/// <summary>
		/// The device locale as a .NET culture. Android writes locales as "en_US"; a locale .NET
		/// does not know falls back to its language, then to English.
		/// </summary>
		public CultureInfo GetCurrentCultureInfo()
		{
			var netLanguage = Java.Util.Locale.Default.ToString().Replace("_", "-");
			try
			{
				return new CultureInfo(netLanguage);
			}
			catch (CultureNotFoundException)
			{
				try
				{
					return new CultureInfo(netLanguage.Split('-')[0]);
				}
				catch (CultureNotFoundException)
				{
					return new CultureInfo("en");
				}
			}
		}

		public void SetLocale(CultureInfo culture)
		{
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;
		}
	}
}
