/*
 * Android implementation of the shared profiling service, backed by the TrustDefender SDK
 * singleton. Each use of the SDK goes through Instance, which re-initializes it with the org ID
 * and fingerprint server of the current environment whenever that environment has changed since
 * the last use. ProfileDevice starts a request with a ProfileCompletionNotifier, which later calls
 * SetStatus and may replace the session ID. SetStatus turns SDK status codes into shared statuses
 * through a static table.
 */
namespace SolviNia.Droid
{
    using System;
    using System.Collections.Generic;

    using Android.App;

    using global::Shared.Core.Interfaces;
    using global::Shared.Core.Models;
    using global::Shared.Droid.Bindings.SolviNia;

    using Java.Lang;

    using TrustDefender = global::Shared.Droid.Bindings.SolviNia.TrustDefender;

    public class SolviNiaService : global::SolviNia.Shared.SolviNiaService
    {
        private readonly IDeviceSettings _deviceSettings;
        /// <summary>
        /// Config of the environment last applied to the SDK; null means the SDK was not
        /// initialized for that environment.
        /// </summary>
        private SolviNiaConfig _config;
        /// <summary>
        /// Environment the SDK was last set up for; it starts null, so the first access with a
        /// non-null current environment triggers setup.
        /// </summary>
        private EnvironmentDefinition _environment;

        /// <summary>
        /// Shared by all instances and filled once in the static constructor.
        /// </summary>
        private static Dictionary<THMStatusCode, global::SolviNia.Shared.SolviNiaProfileStatus> _statusByCode;

        /// <summary>
        /// Evaluated on each access, so every SDK call first checks for an environment change.
        /// </summary>
        private TrustDefender _instance => this.Instance();

        static SolviNiaService()
        {
            _statusByCode = new Dictionary<THMStatusCode, global::SolviNia.Shared.SolviNiaProfileStatus>();

            _statusByCode[THMStatusCode.ThmOk] = global::SolviNia.Shared.SolviNiaProfileStatus.Success;
            _statusByCode[THMStatusCode.THMCertificateMismatch] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                           .CertificateMisMatch;
            _statusByCode[THMStatusCode.THMConfigurationError] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                         .NotConfigured;
            _statusByCode[THMStatusCode.THMConnectionError] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                    .NetworkConnection;
            _statusByCode[THMStatusCode.THMEndNotifierNotFound] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                           .OtherError;
            // Shares NetworkConnection with connection errors, so callers cannot tell the two
            // apart.
            _statusByCode[THMStatusCode.THMHostNotFoundError] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                       .NetworkConnection;
            _statusByCode[THMStatusCode.THMHostVerificationError] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                           .HostVerification;
            _statusByCode[THMStatusCode.THMInterruptedError] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                       .Interrupted;
            _statusByCode[THMStatusCode.THMNetworkTimeoutError] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                        .NetworkTimeout;
            _statusByCode[THMStatusCode.THMPartialProfile] = global::SolviNia.Shared.SolviNiaProfileStatus
                                                                                      .PartialProfile;
        }

        private TrustDefender Instance()
        {
            var instance = TrustDefender.Instance;

            // This comparison only decides whether to re-initialize; an unchanged environment
            // returns the singleton as is.
            if (_environment == _deviceSettings.CurrentEnvironmentDefinition) return instance;

            _environment = _deviceSettings.CurrentEnvironmentDefinition;
            _config = _deviceSettings.CurrentEnvironmentDefinition.SolviNiaConfig;

            // Without a config for the new environment the SDK is not re-initialized, yet
            // _environment is already updated, so setup is not retried until the environment
            // changes again.
            if (_config != null)
            {
                var sdkConfig = new Config().SetOrgId(_config.OrgId).SetFPServer(_config.FingerprintServer)
                                            .SetContext(Application.Context);

                instance.Init(sdkConfig);
            }

            return instance;
        }

        public SolviNiaService(IDeviceSettings deviceSettings) : base(deviceSettings)
        {
            _deviceSettings = deviceSettings;
        }

        public override string ProfileDevice(Action<string> callback = null)
        {
            var handle = this._instance.DoProfileRequest(
                                                         new ProfilingOptions(),
                                                         new ProfileCompletionNotifier(this, callback));
            // The session ID is stored right away from the handle, or null if no handle came back;
            // the completion notifier may overwrite it later.
            this.SessionId = handle?.SessionID;

            return this.SessionId;
        }

        public void SetStatus(THMStatusCode code)
        {
            // Any code missing from the table, including codes added to the SDK later, becomes
            // OtherError rather than throwing.
            if (_statusByCode.ContainsKey(code))
            {
                this.Status = _statusByCode[code];
            }
            else
            {
                this.Status = global::SolviNia.Shared.SolviNiaProfileStatus.OtherError;
            }
        }
    }
}
