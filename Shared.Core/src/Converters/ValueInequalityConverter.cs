/*
 * Negates the shared equality test, so a value that equals the parameter, directly or through its
 * text, gives false, and any other value gives true.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// The opposite of ValueEqualityConverter.
    /// </summary>
    public class ValueInequalityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !ValueEqualityConverter.AreEqual(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
