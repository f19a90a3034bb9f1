using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// Gives the first value that is neither null nor an empty string. Bound to one value, a
    /// missing value gives the parameter, or "--" without one, so the cell is never left empty.
    /// Text bound to FormattedText becomes a one-span FormattedString.
    /// </summary>
    public class NullCoalesceConverter : IValueConverter, Xamarin.Forms.IMultiValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToTarget(HasValue(value) ? value : parameter ?? "--", targetType);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return ToTarget(values?.FirstOrDefault(HasValue) ?? parameter, targetType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static bool HasValue(object value)
        {
            return value != null && value != BindableProperty.UnsetValue && !(value is string text && text.Length == 0);
        }

        private static object ToTarget(object value, Type targetType)
        {
            if (targetType == typeof(FormattedString) && value is string text)
            {
                return new FormattedString { Spans = { new Span { Text = text } } };
            }
            return value;
        }
    }
}
