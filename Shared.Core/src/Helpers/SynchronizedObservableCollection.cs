using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Shared.Core.Helpers
{
    /// <summary>
    /// An ObservableCollection whose changes are made under a lock. Batch changes (AddRange,
    /// Clear) raise one event per item and set IsBusy while they run, so listeners that mirror
    /// single-item events stay in step and loaders can wait for the batch to end.
    /// </summary>
    public class SynchronizedObservableCollection<T> : ObservableCollection<T>
    {
        private readonly object _sync = new object();

        public bool IsBusy { get; set; }

        public new IList<T> Items => base.Items;

        public void AddRange(IEnumerable<T> items)
        {
            IsBusy = true;
            try
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void ClearItems()
        {
            IsBusy = true;
            try
            {
                while (Count > 0)
                {
                    RemoveItem(Count - 1);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override void InsertItem(int index, T item)
        {
            lock (_sync)
            {
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            lock (_sync)
            {
                base.RemoveItem(index);
            }
        }

        protected override void SetItem(int index, T item)
        {
            lock (_sync)
            {
                base.SetItem(index, item);
            }
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (_sync)
            {
                base.MoveItem(oldIndex, newIndex);
            }
        }
    }
}
