using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// The opposite of HasEnumFlagConverter: true unless the value carries the flag.
    /// </summary>
    public class HasEnumFlagInverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !HasEnumFlagConverter.HasFlag(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
