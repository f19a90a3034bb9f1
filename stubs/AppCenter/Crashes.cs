// Stand-in for Microsoft.AppCenter.Crashes: only the members the app calls. Nothing is sent;
// TrackError keeps nothing. An unhandled exception after start is written as the crash
// report to <ANDROID_DATA, else the user's local app data>/Microsoft.AppCenter/<entry assembly name>/
// crash-report.txt (line 1: the crashing thread's name, then the exception's text). The next start
// (in a later process) reads it as the last session's crash and handles it as pending: the
// ShouldProcessErrorReport and ShouldAwaitUserConfirmation callbacks, then (if awaited) the answer
// given to NotifyUserConfirmation. "Sending" it raises SendingErrorReport and SentErrorReport and
// deletes the file; DontSend (or not processing it) deletes it unsent. AlwaysSend is remembered as
// the file always-send there, and later reports are then sent without asking. Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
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
        private static ErrorReport _crashReport;
        private static ErrorReport _pendingReport;

        public static event SendingErrorReportEventHandler SendingErrorReport;
        public static event SentErrorReportEventHandler SentErrorReport;
        public static event FailedToSendErrorReportEventHandler FailedToSendErrorReport;

        public static ShouldProcessErrorReportCallback ShouldProcessErrorReport { get; set; }
        public static ShouldAwaitUserConfirmationCallback ShouldAwaitUserConfirmation { get; set; }
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
        }

        public static Task<bool> HasCrashedInLastSessionAsync()
        {
            return Task.FromResult(_crashReport != null);
        }

        public static Task<ErrorReport> GetLastSessionCrashReportAsync()
        {
            return Task.FromResult(_crashReport);
        }

        /// <summary>
        /// The user's answer for the report awaiting confirmation: Send and AlwaysSend send it,
        /// DontSend drops it.
        /// </summary>
        public static void NotifyUserConfirmation(UserConfirmation userConfirmation)
        {
            var report = Interlocked.Exchange(ref _pendingReport, null);
            if (userConfirmation == UserConfirmation.AlwaysSend)
                File.WriteAllText(Path.Combine(Folder, "always-send"), "");
            if (report == null)
                return;
            if (userConfirmation == UserConfirmation.DontSend)
                File.Delete(ReportFile);
            else
                Send(report);
        }

        /// <summary>
        /// Run by AppCenter.Start: reads the last session's crash report and handles it, and from
        /// then on records an unhandled exception as the crash report.
        /// </summary>
        internal static void Start()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            if (!File.Exists(ReportFile))
                return;
            var lines = File.ReadAllText(ReportFile).Split(new[] { '\n' }, 2);
            _crashReport = new ErrorReport
            {
                Exception = lines.Length > 1 && lines[1].Length > 0 ? new Exception(lines[1]) : null,
                AndroidDetails = new AndroidErrorDetails { ThreadName = lines[0] }
            };
            if (ShouldProcessErrorReport != null && !ShouldProcessErrorReport(_crashReport))
                File.Delete(ReportFile);
            else if (!File.Exists(Path.Combine(Folder, "always-send")) && ShouldAwaitUserConfirmation != null && ShouldAwaitUserConfirmation())
                _pendingReport = _crashReport;
            else
                Send(_crashReport);
        }

        private static string Folder
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("ANDROID_DATA");
                if (string.IsNullOrEmpty(root))
                    root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var folder = Path.Combine(root, "Microsoft.AppCenter", Assembly.GetEntryAssembly()?.GetName().Name ?? "app");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        private static string ReportFile => Path.Combine(Folder, "crash-report.txt");

        private static void Send(ErrorReport report)
        {
            GetErrorAttachments?.Invoke(report);
            SendingErrorReport?.Invoke(null, new SendingErrorReportEventArgs { Report = report });
            SentErrorReport?.Invoke(null, new SentErrorReportEventArgs { Report = report });
            File.Delete(ReportFile);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            File.WriteAllText(ReportFile, Thread.CurrentThread.Name + "\n" + (e.ExceptionObject as Exception));
        }
    }
}
