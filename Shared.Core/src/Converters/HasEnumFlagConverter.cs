using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True when the enum value carries every bit of the flag given as parameter. A null value or
    /// parameter gives false.
    /// </summary>
    public class HasEnumFlagConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return HasFlag(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool HasFlag(object value, object parameter)
        {
            if (value == null || parameter == null)
            {
                return false;
            }

            var flag = System.Convert.ToInt64(parameter);
            return (System.Convert.ToInt64(value) & flag) == flag;
        }
    }
}
