using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;

namespace Shared.Core.Converters
{
    /// <summary>
    /// Turns a status (the enum value, or its EnumKeyLabelModel / EnumValueGlyphModel) into a
    /// FormattedString for Label.FormattedText. The parameter is FormattedStringConverterOption
    /// flags: Text gives the status label, anything else its icon glyph in the status colour.
    /// A Toggle icon that is not Toggled is shown in NeutralColor.
    /// </summary>
    public abstract class BaseIconConverter<TEnum> : IValueConverter
    {
        protected static readonly (string Glyph, string Color) DefaultIcon = (Themes.Font.IconFont.Circle, "NeutralColor");

        /// <summary>
        /// Glyph and colour resource key for an enum member name.
        /// </summary>
        protected abstract (string Glyph, string Color) GetIcon(string name);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var option = parameter is FormattedStringConverterOption flags ? flags : FormattedStringConverterOption.Icon;

            object id = value;
            string label = null;
            string glyph = null;
            if (value is EnumKeyLabelModel<TEnum> model)
            {
                id = model.Id;
                label = model.Label;
                glyph = (value as EnumValueGlyphModel<TEnum>)?.Glyph;
            }

            if (id == null)
            {
                return null;
            }

            var name = id.ToString();
            var formatted = new FormattedString();
            if (option.HasFlag(FormattedStringConverterOption.Text))
            {
                // "InReview" reads "In Review" when no label came with the value.
                formatted.Spans.Add(new Span
                {
                    Text = string.IsNullOrEmpty(label) ? Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ") : label,
                    FontFamily = GetFont("LatoRegular")
                });
            }
            else
            {
                var icon = GetIcon(name);
                var colorKey = option.HasFlag(FormattedStringConverterOption.Toggle) && !option.HasFlag(FormattedStringConverterOption.Toggled) ? "NeutralColor" : icon.Color;
                formatted.Spans.Add(new Span
                {
                    Text = string.IsNullOrEmpty(glyph) ? icon.Glyph : ToGlyph(glyph),
                    FontFamily = GetFont("BitoneLight"),
                    ForegroundColor = GetResource(colorKey) is Color color ? color : Color.Default
                });
            }

            return formatted;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A glyph given as a hex code point, e.g. "E923" or "0xE923", as the menu icons are;
        /// anything else is used as it is.
        /// </summary>
        private static string ToGlyph(string glyph)
        {
            return int.TryParse(glyph.Replace("0x", ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var codePoint)
                ? char.ConvertFromUtf32(codePoint)
                : glyph;
        }

        private static object GetResource(string key)
        {
            object value = null;
            Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }

        private static string GetFont(string key)
        {
            var font = GetResource(key);
            return font is OnPlatform<string> onPlatform ? (string)onPlatform : font as string;
        }
    }
}
