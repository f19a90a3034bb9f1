/*
 * Tells whether the bound collection contains the converter parameter.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True when the bound list holds the parameter.
    /// </summary>
    public class ListContainsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Items are compared with object.Equals, so an int list does not contain the string
            // "3" that a plain XAML parameter supplies. A null or non-enumerable value gives
            // false.
            return value is IEnumerable items && items.Cast<object>().Contains(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
