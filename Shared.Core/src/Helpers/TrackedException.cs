using System;
using System.Collections.Generic;

namespace Shared.Core.Helpers
{
    /// <summary>
    /// An exception that carries its ExceptionType, and the properties to report with it when it
    /// is tracked.
    /// </summary>
    public class TrackedException : Exception
    {
        public ExceptionType Type { get; }
        public IDictionary<string, string> Properties { get; }

        public TrackedException(string message, ExceptionType type)
            : this(message, type, null, null)
        {
        }

        public TrackedException(string message, ExceptionType type, Exception innerException, IDictionary<string, string> properties)
            : base(message, innerException)
        {
            Type = type;
            Properties = properties;
        }
    }
}
