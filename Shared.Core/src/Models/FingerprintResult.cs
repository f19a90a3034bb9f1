/*
 * Pairs an authentication result with optional Data and Token byte arrays, all set in the
 * constructor and read-only afterwards.
 */
namespace Shared.Core.Models
{
    public class FingerprintResult
    {
        /// <summary>
        /// data and token stay null when only the result is passed.
        /// </summary>
        public FingerprintResult(AuthenticationResult authResult, byte[] data = null, byte[] token = null)
        {
            AuthenticateResult = authResult;
            Data = data;
            Token = token;
        }

        public AuthenticationResult AuthenticateResult
        {
            get;
            private set;
        }

        public byte[] Data
        {
            get;
            private set;
        }

        public byte[] Token
        {
            get;
            private set;
        }
    }
}
