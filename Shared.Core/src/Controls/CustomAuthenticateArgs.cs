namespace Shared.Core.Controls
{
    using System;
    using Shared.Core.Models;

    /// <summary>
    /// Authenticate button enabled event arguments.
    /// </summary>
    public class AuthenticateButtonEnabledEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Shared.Core.Controls.AuthenticateButtonEnabledEventArgs"/>
        /// class.
        /// </summary>
        /// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
        public AuthenticateButtonEnabledEventArgs(bool isEnabled) => this.IsEnabled = isEnabled;

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled { get; private set; }
    }

    /// <summary>
    /// Authenticate status event arguments.
    /// </summary>
    public class AuthenticateStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves FingerPrintResult at its type's default value, so handlers cannot assume a
        /// fingerprint check ran.
        /// </summary>
        public AuthenticateStatusEventArgs(MobileResponse response) => this.AuthenticateResponse = response;

        /// <summary>
        /// Carries both the server reply and the fingerprint check outcome.
        /// </summary>
        public AuthenticateStatusEventArgs(MobileResponse response, FingerprintResult result)
        {
            this.AuthenticateResponse = response;
            this.FingerPrintResult = result;
        }

        /// <summary>
        /// Private setters mean both values are fixed once the constructor runs.
        /// </summary>
        public MobileResponse AuthenticateResponse { get; private set; }

        public FingerprintResult FingerPrintResult { get; private set; }
    }
}
