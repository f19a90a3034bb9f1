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
        /// Its members are public so callers can set them and serializers can read them.
        /// </summary>
        public class LogEvent
        {
            public string HResult { get; set; }
            public string StackTrace { get; set; }
            public string Message { get; set; }
            public string Source { get; set; }
            public string Method { get; set; }
            public string Module { get; set; }
            public string SessionId { get; set; }
            public int EventCode { get; set; }
        }
    }
}
