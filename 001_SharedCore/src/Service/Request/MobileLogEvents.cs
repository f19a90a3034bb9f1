using System.Collections.Generic;

namespace Shared.Core.Service.Request
{
    /// <summary>
    /// Request body that carries a batch of client log events to the server in one call.
    /// </summary>
    public class MobileLogEvents
    {
        public List<LogEvent> LogEvents { get; set; }

        /// <summary>
        /// Its members have no access modifier, so they are private to this class and only
        /// reflection-based serializers can read or set them.
        /// </summary>
        public class LogEvent
        {
            string HResult { get; set; }
            string StackTrace { get; set; }
            string Message { get; set; }
            string Source { get; set; }
            string Method { get; set; }
            string Module { get; set; }
            string SessionId { get; set; }
            int EventCode { get; set; }
        }
    }
}
