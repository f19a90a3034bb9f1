using System.Collections.Generic;

namespace Shared.Core.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// The value stored under key, or the default when the key is missing.
        /// </summary>
        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }

        public static void AddIfNotNull<T>(this ICollection<T> collection, T item)
        {
            if (item != null)
            {
                collection.Add(item);
            }
        }
    }
}
