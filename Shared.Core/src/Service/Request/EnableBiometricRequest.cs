namespace Shared.Core.Service.Request
{
    /// <summary>
    /// Enable the device for biometrics
    /// </summary>
	class EnableBiometricRequest
	{
        /// <summary>
        /// Token carried over from the sign-on response's BiometricContinueToken.
        /// </summary>
        public string BiometricContinueToken { get; set; }

		/// <summary>
        /// Last Valid UserToken
        /// </summary>
		public byte[] UserToken { get; set; }

		/// <summary>
		/// Key bytes for the device; KeyType is sent as an int.
		/// </summary>
		public byte[] DeviceKey { get; set; }

		public int KeyType { get; set; }
	}
}
