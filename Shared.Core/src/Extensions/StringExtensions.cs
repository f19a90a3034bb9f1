namespace Shared.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// True when double.Parse would accept the text (current culture, default number styles),
        /// which is how the callers read it afterwards.
        /// </summary>
        public static bool IsNumeric(this string value)
        {
            return double.TryParse(value, out _);
        }
    }
}
