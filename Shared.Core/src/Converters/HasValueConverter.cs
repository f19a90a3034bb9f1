using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True for any value but null; a string must also hold more than white space.
    /// </summary>
    public class HasValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string text ? !string.IsNullOrWhiteSpace(text) : value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
