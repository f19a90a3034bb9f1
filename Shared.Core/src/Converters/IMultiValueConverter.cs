/*
 * Contract for combining several bound values into one converted value.
 */
using System;
using System.Globalization;

namespace Shared.Core.Converters
{
    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);
    }
}
