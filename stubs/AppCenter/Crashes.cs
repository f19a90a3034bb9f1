// Stand-in for Microsoft.AppCenter.Crashes: only the members the app calls. Nothing is sent;
// tracked errors are kept in memory, and an unhandled exception after start is kept as the crash
// report. Not the real library.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public enum UserConfirmation
    {
        Send,
        AlwaysSend,
        DontSend
    }

    public class AndroidErrorDetails
    {
        public string ThreadName { get; set; }
    }

    public class ErrorReport
    {
        public Exception Exception { get; set; }
        public AndroidErrorDetails AndroidDetails { get; set; }
    }

    public class ErrorAttachmentLog
    {
    }

    public class SendingErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }
    }

    public class SentErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }
    }

    public class FailedToSendErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; set; }
        public object Exception { get; set; }
    }

    public delegate void SendingErrorReportEventHandler(object sender, SendingErrorReportEventArgs e);
    public delegate void SentErrorReportEventHandler(object sender, SentErrorReportEventArgs e);
    public delegate void FailedToSendErrorReportEventHandler(object sender, FailedToSendErrorReportEventArgs e);
    public delegate bool ShouldProcessErrorReportCallback(ErrorReport report);
    public delegate bool ShouldAwaitUserConfirmationCallback();
    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public static class Crashes
    {
        private static readonly List<KeyValuePair<Exception, IDictionary<string, string>>> _trackedErrors =
            new List<KeyValuePair<Exception, IDictionary<string, string>>>();
        private static ErrorReport _crashReport;

        public static event SendingErrorReportEventHandler SendingErrorReport;
        public static event SentErrorReportEventHandler SentErrorReport;
        public static event FailedToSendErrorReportEventHandler FailedToSendErrorReport;

        public static ShouldProcessErrorReportCallback ShouldProcessErrorReport { get; set; }
        public static ShouldAwaitUserConfirmationCallback ShouldAwaitUserConfirmation { get; set; }
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }

        /// <summary>
        /// The errors given to TrackError, with their properties, in the order tracked.
        /// </summary>
        public static IReadOnlyList<KeyValuePair<Exception, IDictionary<string, string>>> TrackedErrors
        {
            get { lock (_trackedErrors) return _trackedErrors.ToArray(); }
        }

        /// <summary>
        /// The user's last answer to the crash-report prompt; null until NotifyUserConfirmation.
        /// </summary>
        public static UserConfirmation? LastUserConfirmation { get; private set; }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (_trackedErrors)
            {
                _trackedErrors.Add(new KeyValuePair<Exception, IDictionary<string, string>>(exception, properties));
            }
        }

        public static Task<bool> HasCrashedInLastSessionAsync()
        {
            return Task.FromResult(_crashReport != null);
        }

        public static Task<ErrorReport> GetLastSessionCrashReportAsync()
        {
            return Task.FromResult(_crashReport);
        }

        public static void NotifyUserConfirmation(UserConfirmation userConfirmation)
        {
            LastUserConfirmation = userConfirmation;
        }

        /// <summary>
        /// Run by AppCenter.Start: from then on an unhandled exception is kept as the crash report.
        /// </summary>
        internal static void Start()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _crashReport = new ErrorReport { Exception = e.ExceptionObject as Exception };
        }
    }
}
