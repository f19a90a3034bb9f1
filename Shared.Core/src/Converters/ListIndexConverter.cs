using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// The item at the index given as parameter, or null when the list is shorter.
    /// </summary>
    public class ListIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IEnumerable items) || parameter == null)
            {
                return null;
            }

            var index = System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
            return index < 0 ? null : items.Cast<object>().Skip(index).FirstOrDefault();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
