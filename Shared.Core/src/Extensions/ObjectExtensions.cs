using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Shared.Core.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Builds the query string (without the leading '?') a GET endpoint receives for an
        /// object: one name=value pair per public property that has a value, joined with '&amp;'.
        /// Names and values are URL-encoded, values are written in the invariant culture, booleans
        /// as true/false, and each item of a collection becomes its own pair.
        /// </summary>
        public static string ToQueryString(this object obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }

            var pairs = new List<string>();
            foreach (var property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var value = property.GetValue(obj);
                if (value == null)
                {
                    continue;
                }

                var values = value is IEnumerable items && !(value is string)
                    ? items.Cast<object>().Where(x => x != null)
                    : new[] { value };
                foreach (var item in values)
                {
                    pairs.Add($"{Uri.EscapeDataString(property.Name)}={Uri.EscapeDataString(FormatValue(item))}");
                }
            }

            return string.Join("&", pairs);
        }

        private static string FormatValue(object value)
        {
            switch (value)
            {
                case bool b:
                    return b ? "true" : "false";
                case DateTime d:
                    return d.ToString("o", CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
