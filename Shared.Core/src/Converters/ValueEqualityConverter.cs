using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True when the value equals the parameter. A parameter given as text in XAML is compared with
    /// the value's text.
    /// </summary>
    public class ValueEqualityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return AreEqual(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool AreEqual(object value, object parameter)
        {
            return Equals(value, parameter) || (parameter is string text && value != null && value.ToString() == text);
        }
    }
}
