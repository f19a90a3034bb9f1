/*
 * A keyed synchronized observable collection; the constructor stores the key, then adds each given
 * item in order through Add.
 */
using System.Collections.Generic;
using Shared.Core.Helpers;


namespace Shared.Core.Controls
{
    public class Grouping<K, T> : SynchronizedObservableCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }
}
