using System;
using System.Reflection;
using Xamarin.Forms;

namespace Shared.Core.Extensions
{
    public static class LabelExtensions
    {
        /// <summary>
        /// Sets a Span property (for example ForegroundColor or FontSize) on every span of the
        /// label's formatted text, now and each time the formatted text is replaced (it comes from
        /// bindings and triggers).
        /// </summary>
        public static void SetFormattedSpans(this Label label, string propertyName, object value)
        {
            var property = typeof(Span).GetRuntimeProperty(propertyName);
            var spanValue = value is IConvertible && value.GetType() != property.PropertyType
                ? Convert.ChangeType(value, property.PropertyType)
                : value;

            void Apply()
            {
                if (label.FormattedText == null)
                {
                    return;
                }

                foreach (var span in label.FormattedText.Spans)
                {
                    property.SetValue(span, spanValue);
                }
            }

            Apply();
            label.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == Label.FormattedTextProperty.PropertyName)
                {
                    Apply();
                }
            };
        }
    }
}
