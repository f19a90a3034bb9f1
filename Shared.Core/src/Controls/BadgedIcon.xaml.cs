/*
 * Computes a badge width that grows with the length of the bound text, for binding the badge's
 * width in one direction only.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
    class BadgeWidthConverter : IValueConverter
    {
        private readonly double _baseWidth;
        private const double WidthRatio = 0.33;

        public BadgeWidthConverter(double baseWidth)
        {
            _baseWidth = baseWidth;
        }

        public object Convert(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Each character after the first adds 33% of the base width: base 20 with "123" gives
            // 20 * (1 + 0.33 * 2) = 33.2; null, non-string, empty or one-character values keep the
            // base.
            if (value is string text && text.Length > 1)
                return _baseWidth * (1.0 + WidthRatio * (text.Length - 1));
            return _baseWidth;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Converting back always throws.
            throw new Shared.Core.Helpers.TrackedException(null, Shared.Core.Helpers.ExceptionType.NotImplemented, null, null);
        }
    }
}
