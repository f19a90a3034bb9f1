// Stand-in for the Microsoft.AppCenter SDK (core part): only the members the app calls. It sends
// nothing anywhere; it keeps its settings in memory. Not the real library.
using System;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose
    }

    public static class AppCenter
    {
        private static Guid? _installId;

        public static LogLevel LogLevel { get; set; }

        /// <summary>
        /// Nothing is contacted. When Crashes is among the services it handles the last session's
        /// crash report and starts recording an unhandled exception as the crash report.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            if (Array.IndexOf(services, typeof(Crashes.Crashes)) >= 0)
            {
                Crashes.Crashes.Start();
            }
        }

        /// <summary>
        /// A random id made on first request and kept for the process.
        /// </summary>
        public static Task<Guid?> GetInstallIdAsync()
        {
            _installId = _installId ?? Guid.NewGuid();
            return Task.FromResult(_installId);
        }
    }

    public static class AppCenterLog
    {
        public static void Info(string tag, string message)
        {
            System.Diagnostics.Debug.WriteLine($"{tag}: {message}", "Info");
        }

        public static void Debug(string tag, string message)
        {
            System.Diagnostics.Debug.WriteLine($"{tag}: {message}", "Debug");
        }
    }
}
