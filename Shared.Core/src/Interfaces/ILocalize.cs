/*
 * Declares reading the current culture and setting a new one, both as CultureInfo.
 */
using System.Globalization;

namespace Shared.Core.Interfaces
{
	public interface ILocalize
	{
		CultureInfo GetCurrentCultureInfo ();
		void SetLocale (CultureInfo ci);
	}
}
