/*
 * Runs device profiling as a pre-sign-on step and records its outcome on the sign-on step's
 * attributes. PerformAsync resets SessionId and Status, starts the subclass's ProfileDevice and
 * waits up to 11 seconds for its callback. The callback, or an exception from ProfileDevice,
 * cancels the wait early. Afterwards the status and elapsed milliseconds are always added, and the
 * session id is added only if it was set.
 */
using ProxyService = Shared.Core.Services;
using Shared.Core.Interfaces;
using Shared.Core.Service.Request;
using Shared.Core.Service.Response;
using System;
using System.Threading;
using Shared.Core.Helpers;

namespace SolviNia.Shared
{
    public enum SolviNiaProfileStatus
    {
        NotProfiled,
        Success,
        WaitTimeout,
        NetworkTimeout,
        NetworkConnection,
        HostVerification,
        Interrupted,
        PartialProfile,
        InvalidOrganization,
        NotConfigured,
        CertificateMisMatch,
        InvalidParameter,
        OtherError
    }

	public abstract partial class SolviNiaService : ISolviNiaService, IPreSignOnService
    {
        /// <summary>
        /// Attribute names under which PerformAsync adds the session id and the combined status and
        /// elapsed-time value.
        /// </summary>
        string _sessionIdAttributeName = "ThreatSessionId";
        string _statusAttributeName = "ThreatStatus";

        private readonly IDeviceSettings _deviceSettings;

        public string SessionId { get; set; }
        public SolviNiaProfileStatus Status { get; set; }

        public SolviNiaService(IDeviceSettings deviceSettings)
        {
            _deviceSettings = deviceSettings;
        }

        /// <summary>
        /// Starts profiling on the platform; the callback gets the session id when it ends.
        /// </summary>
        public abstract string ProfileDevice(Action<string> callback = null);

        #region IPreSignOnService implementation
        public async System.Threading.Tasks.Task<SignOnStep> PerformAsync(SignOnStep step)
        {
            SessionId = null;
            Status = SolviNiaProfileStatus.NotProfiled;

            // Cancelled by the profiling callback or by a ProfileDevice exception, which ends the
            // wait below at once.
            var profilingDone = new CancellationTokenSource();
            // If the callback runs synchronously inside ProfileDevice, this is already true and
            // the wait is skipped.
            bool completed = false;
            DateTime startDateTime = DateTime.UtcNow;

            //Handle general message/exception errors
            try
            {
                ProfileDevice((profileSessionId) =>
                {
                    completed = true;
                    profilingDone.Cancel();
                });
            }
            catch (Exception ex)
            {
                AppCenterHelper.TrackError(ex);
                profilingDone.Cancel();
            }

            //Handle timeout profiling
            try
            {
                if (!completed)
                {
                    // A cancelled token makes Delay throw, and the empty catch swallows it. So the
                    // timeout status is set only after the full 11 seconds pass with Status still
                    // unchanged.
                    await System.Threading.Tasks.Task.Delay(11 * 1000, profilingDone.Token);
                    if (Status == SolviNiaProfileStatus.NotProfiled) // If the status says it are not setting by another event, set by default for timeout
                        Status = SolviNiaProfileStatus.WaitTimeout;
                }
            }
            catch
            {

            }

            var totalMilliseconds = DateTime.UtcNow.Subtract(startDateTime).TotalMilliseconds;

            // Value is status and milliseconds joined by a pipe, for example "WaitTimeout|11003.4"
            // after a full wait.
            step.Attributes.Add(
                new ApiSignOnIDResponseAttribute { Name = _statusAttributeName, Value = Status.ToString() + "|" + totalMilliseconds.ToString() }
            );

            // The callback above does not assign SessionId, so this is added only if other code
            // set it after the reset at the start.
            if (SessionId != null)
                step.Attributes.Add(
                    new ApiSignOnIDResponseAttribute { Name = _sessionIdAttributeName, Value = SessionId }
                );

            return step;
        }
        #endregion
    }
}
