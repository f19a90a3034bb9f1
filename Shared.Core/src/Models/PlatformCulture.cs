/*
 * Turns a platform culture identifier into dash-separated .NET form and splits it into language
 * and locale parts, rejecting null or empty input with a TrackedException. ToString returns the
 * normalised string.
 */
using System;
using Shared.Core.Helpers;

namespace Shared.Core.Models
{
    public class PlatformCulture
    {
        public string PlatformString { get; private set; }
        public string LanguageCode { get; private set; }
        public string LocaleCode { get; private set; }

        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
            {
                throw new TrackedException(
                    "Expected culture identifier: platformCultureString",
                    ExceptionType.Argument);
            }
            PlatformString = platformCultureString.Replace("_", "-"); // .NET expects dash, not underscore
            // A dash at index 0 does not count, so "-US" becomes a language code of "-US" with an
            // empty locale.
            if (PlatformString.IndexOf("-", StringComparison.Ordinal) > 0)
            {
                // Only the first two parts are kept: "en_US" gives en and US, while "zh-Hans-CN"
                // gives zh and Hans, dropping CN.
                var parts = PlatformString.Split('-');
                LanguageCode = parts[0];
                LocaleCode = parts[1];
            }
            else
            {
                LanguageCode = PlatformString;
                LocaleCode = string.Empty;
            }
        }

        public override string ToString()
        {
            return PlatformString;
        }
    }
}
