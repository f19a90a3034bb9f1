/*
 * Abbreviates a number into thousands or millions for compact display.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// Shortens a count for a badge: 950 stays "950", 1500 gives "1.5K" and 2000000 "2M".
    /// </summary>
    public class NumberAbbreviationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The value is read with the invariant culture, so the string "1500" parses the same
            // on every device; the output uses the binding's culture.
            var number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // The absolute value picks the range, so negatives shorten too: -1500 gives "-1.5K".
            var size = Math.Abs(number);
            if (size >= 1000000)
            {
                // "0.#" keeps at most one decimal and drops a trailing zero: 1240000 gives "1.2M".
                return (number / 1000000).ToString("0.#", culture) + "M";
            }
            if (size >= 1000)
            {
                return (number / 1000).ToString("0.#", culture) + "K";
            }
            // Values below 1000 are rounded to whole numbers: 12.7 gives "13".
            return number.ToString("0", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
