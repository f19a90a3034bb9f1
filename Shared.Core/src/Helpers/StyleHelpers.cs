/*
 * Reads the value that a named style's setter gives a property, falling back to a supplied default
 * when the style or setter is missing.
 */
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Helpers
{
    public static class StyleHelpers
    {
        public static T GetStyleValue<T>(string styleName, string propertyName, T defaultValue)
        {
            // A missing key passes a null style, which GetValue turns into the default. A resource
            // under the key that is not a Style makes the cast throw.
            return GetValue<T>(App.Current.Resources.TryGetValue(styleName, out var resource) ? (Style) resource : null, propertyName, defaultValue);
        }

        public static T GetValue<T>(this Style style, string propertyName, T defaultValue)
        {
            // SingleOrDefault throws if two setters name the same property.
            var setter = style?.Setters.SingleOrDefault(s => s.Property.PropertyName == propertyName);

            if (setter == null)
                return defaultValue;

            // The cast must match the stored type exactly; a boxed double read as int throws.
            return (T) setter.Value;
        }
    }
}
