/*
 * Reduces several bound values to one boolean that is true only when each value passes IsTruthy,
 * the test the OR converter also uses.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// True when every bound value is truthy: not null, not false, not zero and not an empty
    /// string or collection.
    /// </summary>
    public class TruthyAndConditionConverter : Xamarin.Forms.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values != null && values.All(IsTruthy);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool IsTruthy(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool b:
                    return b;
                case string text:
                    return text.Length > 0;
                case IEnumerable items:
                    // Only the first element is requested, so a collection is truthy when it
                    // yields at least one item, even a null one.
                    return items.GetEnumerator().MoveNext();
                // Decimals, and primitives that are not enums, are truthy when non-zero: 0 and 0.0
                // give false, and 5 gives true.
                case IConvertible number when !(value is Enum) && value.GetType().IsPrimitive || value is decimal:
                    return System.Convert.ToDouble(number) != 0;
                default:
                    // Anything else, enums included, is truthy unless it is the binding's unset
                    // marker.
                    return value != BindableProperty.UnsetValue;
            }
        }
    }
}
