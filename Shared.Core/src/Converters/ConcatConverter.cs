/*
 * Joins bound text for XAML. As a markup extension it returns itself, so it can be used inline
 * without a resource entry.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Converters
{
    /// <summary>
    /// Joins text: one value is followed by the parameter; several values are joined with the
    /// parameter between them, leaving out empty ones.
    /// </summary>
    public class ConcatConverter : IValueConverter, Xamarin.Forms.IMultiValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // string.Concat treats null as empty: a value of 5 with parameter "%" gives "5%", and
            // a null value gives just "%".
            return string.Concat(value, parameter);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are null, unset or render as empty text are skipped: "A", null, "" and
            // "B" with parameter ", " give "A, B", and a null array gives "".
            return string.Join(parameter?.ToString() ?? string.Empty,
                (values ?? new object[0]).Where(v => v != null && v != BindableProperty.UnsetValue && v.ToString().Length > 0));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
