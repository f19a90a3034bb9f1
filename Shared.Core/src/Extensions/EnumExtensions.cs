using System;

namespace Shared.Core.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Converts a value of one enum to the member of TEnum with the same name (a value with no
        /// name is carried over by its number).
        /// </summary>
        public static TEnum ConvertEnum<TEnum>(this Enum value) where TEnum : struct
        {
            return (TEnum)Enum.Parse(typeof(TEnum), value.ToString());
        }
    }
}
