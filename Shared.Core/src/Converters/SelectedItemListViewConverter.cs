using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// Restyles a list row's view: the parameter true highlights it with LightNeutralColor, false
    /// makes it transparent again. Returns the view; a null view is left alone.
    /// </summary>
    public class SelectedItemListViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is View view)
            {
                object color = null;
                if (parameter is bool selected && selected)
                {
                    Application.Current?.Resources.TryGetValue("LightNeutralColor", out color);
                }
                view.BackgroundColor = color as Color? ?? Color.Transparent;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
