/*
 * Wires Microsoft App Center crash reporting and analytics for the app. Its settings come from an
 * App Center config resolved from the customer settings in the Autofac container. RegisterHandlers
 * attaches logging handlers to the Crashes report events. OnAppStart assigns the processing,
 * confirmation and attachment callbacks, starts the SDK with the iOS and Android secrets, and logs
 * install and last-session crash details. HasConfig gates both, so nothing is wired when the
 * config or either secret is missing. The _configured flag is set only after Start, and TrackError
 * checks it, so errors reported before start-up or without a config are dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autofac;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Helpers
{
    public static class AppCenterHelper
    {
        /// <summary>
        /// Cached config; while the customer settings return null it stays null, and every Config
        /// read resolves again.
        /// </summary>
        private static AppCenterConfigModel _config;
        private static bool _configured;
        /// <summary>
        /// Tri-state cache for HasConfig: null means not yet evaluated. Once set, it never changes,
        /// so a config that appears later is not picked up.
        /// </summary>
        private static bool? _hasConfig;

        /// <summary>
        /// Used to get the AppCenter Config based on the customer.
        /// Becuase the needed classes might not have a container present this
        /// will use the global object for the container.
        /// This can cause some performance issues, but provides the best way to deal with the issue
        /// </summary>
        public static AppCenterConfigModel Config
        {
            get
            {
                // The lookup keeps running on each read until it returns a non-null config, after
                // which the cached one is reused.
                _config = _config ??
                          AppContainer.Container.Resolve<ICustomerSettings>().AppCenterConfig;
                return _config;
            }
        }

        public static Boolean HasConfig
        {
            get
            {
                if (!_hasConfig.HasValue)
                {
                    var config = Config;

                    // Both platform secrets must be non-null, even though only one applies on a
                    // given device; an empty string still counts as present.
                    _hasConfig = config != null && config.IOsAppSecret != null && config.AndroidAppSecret != null;
                }

                return _hasConfig.Value;
            }
        }

        /// <summary>
        /// We need our first page control over the handlers but we can do the rest in the 
        /// app so lets just wire the handlers and then call OnAppStart
        /// </summary>
        public static void RegisterHandlers()
        {
            // Without a usable config the Crashes events are left untouched.
            if (!HasConfig)
                return;

            Crashes.SendingErrorReport += SendingErrorReportHandler;
            Crashes.SentErrorReport += SentErrorReportHandler;
            Crashes.FailedToSendErrorReport += FailedToSendErrorReportHandler;
        }

        public static void OnAppStart()
        {
            if (!HasConfig)
                return;

            AppCenter.LogLevel = LogLevel.Verbose;
            // These callbacks are assigned before Start so they are in place when the Crashes
            // service begins handling reports.
            Crashes.ShouldProcessErrorReport = ShouldProcess;
            Crashes.ShouldAwaitUserConfirmation = ConfirmationHandler;
            Crashes.GetErrorAttachments = GetErrorAttachments;

            // The platform-keyed secret string lets one call serve both iOS and Android; Analytics
            // and Crashes are the services started.
            AppCenter.Start($"ios={Config.IOsAppSecret};" +
                    $"android={Config.AndroidAppSecret};",
                typeof(Analytics), typeof(Crashes));
            // Set only after Start returns, so TrackError never reaches Crashes before the SDK is
            // started.
            _configured = true;
            // These three continuations only log and nothing waits on them, so OnAppStart returns
            // before they finish.
            AppCenter.GetInstallIdAsync().ContinueWith(installIdTask =>
            {
                AppCenterLog.Info(Config.LogTag, "AppCenter.InstallId=" + installIdTask.Result);
            });
            Crashes.HasCrashedInLastSessionAsync().ContinueWith(hasCrashedTask =>
            {
                AppCenterLog.Info(Config.LogTag, "Crashes.HasCrashedInLastSession=" + hasCrashedTask.Result);
            });
            Crashes.GetLastSessionCrashReportAsync().ContinueWith(reportTask =>
            {
                // The report is null when the last session did not crash, hence the
                // null-conditional.
                AppCenterLog.Info(Config.LogTag, "Crashes.LastSessionCrashReport.Exception=" + reportTask.Result?.Exception);
            });
        }

        public static void CrashTest()
        {
            var notUsed = _configured;
        }

        /// <summary>
        /// Logs the report's exception text, or the Android thread name when no managed exception
        /// is attached.
        /// </summary>
        private static void SendingErrorReportHandler(object sender, SendingErrorReportEventArgs e)
        {
            AppCenterLog.Info(Config.LogTag, "Sending error report");
            ErrorReport report = e.Report;
            if (report.Exception != null)
                AppCenterLog.Info(Config.LogTag, report.Exception.ToString());
            else if (report.AndroidDetails != null)
                AppCenterLog.Info(Config.LogTag, report.AndroidDetails.ThreadName);

        }
        /// <summary>
        /// Unlike the sending handler, this logs a placeholder when there is no exception. It also
        /// logs the Android thread name whenever that is present.
        /// </summary>
        private static void SentErrorReportHandler(object sender, SentErrorReportEventArgs e)
        {
            AppCenterLog.Info(Config.LogTag, "Sent error report");
            ErrorReport report = e.Report;
            if (report.Exception != null)
                AppCenterLog.Info(Config.LogTag, report.Exception.ToString());
            else
                AppCenterLog.Info(Config.LogTag, "No system exception was found");
            if (report.AndroidDetails != null)
                AppCenterLog.Info(Config.LogTag, report.AndroidDetails.ThreadName);
        }
        /// <summary>
        /// Notes only that e.Exception is present; its text is not logged.
        /// </summary>
        private static void FailedToSendErrorReportHandler(object sender, FailedToSendErrorReportEventArgs e)
        {
            AppCenterLog.Info(Config.LogTag, "Failed to send error report");
            ErrorReport report = e.Report;
            if (report.Exception != null)
                AppCenterLog.Info(Config.LogTag, report.Exception.ToString());
            else if (report.AndroidDetails != null)
                AppCenterLog.Info(Config.LogTag, report.AndroidDetails.ThreadName);
            if (e.Exception != null)
                AppCenterLog.Info(Config.LogTag, "There is an exception associated with the failure");
        }

        #region HandleError Callbacks
        /// <summary>
        /// Returns true for every report, so no crash report is filtered out.
        /// </summary>
        private static bool ShouldProcess(ErrorReport report)
        {
            AppCenterLog.Info(Config.LogTag, "Determining whether to process error report");
            return true;
        }
        /// <summary>
        /// Returning true tells Crashes to hold reports until NotifyUserConfirmation is called. The
        /// prompt is queued to the UI thread, and this method returns before the user answers.
        /// </summary>
        private static bool ConfirmationHandler()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.DisplayActionSheet("Crash detected. Send anonymous crash report?", null, null, "Send", "Always Send", "Don't Send").ContinueWith(choiceTask =>
                {
                    var result = choiceTask.Result;
                    UserConfirmation userConfirmation;
                    // Any answer other than the two send options, including a dismissed sheet,
                    // maps to DontSend.
                    if (result == "Send")
                        userConfirmation = UserConfirmation.Send;
                    else if (result == "Always Send")
                        userConfirmation = UserConfirmation.AlwaysSend;
                    else
                        userConfirmation = UserConfirmation.DontSend;
                    AppCenterLog.Debug(Config.LogTag, "User selected confirmation option: \"" + result + "\"");
                    // Releases the held reports with the user's choice; without this call they
                    // stay pending.
                    Crashes.NotifyUserConfirmation(userConfirmation);
                });
            });

            return true;
        }
        private static IEnumerable<ErrorAttachmentLog> GetErrorAttachments(ErrorReport report)
        {
            // An empty array, so reports go out with no attachments.
            return new ErrorAttachmentLog[0];
        }
        #endregion

        #region exposed methods

        /// <summary>
        /// send an exception to Microsoft AppCenter
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<String, String> properties = null)
        {
            // Calls made before OnAppStart has started the SDK, or when HasConfig is false, are
            // silently ignored.
            if (_configured)
                Crashes.TrackError(exception, properties);
        }
        #endregion
    }
}
