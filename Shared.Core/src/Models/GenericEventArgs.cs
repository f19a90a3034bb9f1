/*
 * Event data carrying a single callback object, set in the constructor and read-only afterwards.
 */
using System;

namespace Shared.Core.Models
{
    public class GenericEventArgs : EventArgs
    {
        private readonly object _callback;
        public object Callback => _callback;

        public GenericEventArgs(object callback)
        {
            _callback = callback;
        }
    }
}
