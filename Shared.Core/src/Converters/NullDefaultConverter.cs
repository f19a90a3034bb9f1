using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// Makes the fallback text shown for a missing value: a one-span FormattedString with the
    /// Style given as parameter.
    /// </summary>
    public class NullDefaultConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            var span = new Span { Text = value.ToString() };
            if (parameter is Style style)
            {
                span.Style = style;
            }
            return new FormattedString { Spans = { span } };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
