/*
 * Reduces several bound values to true when at least one passes the shared truthiness test; a null
 * array and an empty one both give false.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True when any bound value is truthy (see TruthyAndConditionConverter).
    /// </summary>
    public class TruthyOrConditionConverter : Xamarin.Forms.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values != null && values.Any(TruthyAndConditionConverter.IsTruthy);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
