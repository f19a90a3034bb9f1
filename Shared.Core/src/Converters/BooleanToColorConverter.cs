/*
 * Picks SuccessColor for true and UrgentColor for anything else from the application resources, as
 * a binding converter that works one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True gives SuccessColor and false UrgentColor from the app resources.
    /// </summary>
    public class BooleanToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object color = null;
            // A null or non-bool value counts as false and gives UrgentColor.
            Application.Current?.Resources.TryGetValue(value is bool b && b ? "SuccessColor" : "UrgentColor", out color);
            // A missing resource, or one that is not a Color, gives Color.Default.
            return color as Color? ?? Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
