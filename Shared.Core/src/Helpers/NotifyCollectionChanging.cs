/*
 * Declares a CollectionChanging event whose handlers receive the standard
 * NotifyCollectionChangedEventArgs.
 */
using System.Collections.Specialized;

namespace Shared.Core.Helpers
{
    public interface INotifyCollectionChanging
    {
        event NotifyCollectionChangingEventHandler CollectionChanging;
    }

    public delegate void NotifyCollectionChangingEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
