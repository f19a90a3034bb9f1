/*
 * Holds one sign-on step's request data: names, password, device, optional token bytes and bypass
 * code, plus two request flags that the constructor sets to false.
 */
using System.Collections.Generic;

namespace Shared.Core.Service.Request
{
    public class SignOnStep
    {
        public string SignOnName { get; set; }
        public string EntityName { get; set; }
        public string Password { get; set; }
        public string DeviceId { get; set; }

        public bool RequestBioMetric { get; set; }
        public bool RequestSaveUser { get; set; }

        public byte[] UserToken { get; set; }
        public byte[] PswdToken { get; set; }

        public string BypassCode { get; set; }

        public SignOnStep()
        {
            RequestSaveUser = false;
            RequestBioMetric = false;
        }

        /// <summary>
        /// Initialized inline, so callers can add attributes without first creating the list; a
        /// setter can still replace it.
        /// </summary>
        public IList<Response.ApiSignOnIDResponseAttribute> Attributes { get; set; } = new List<Response.ApiSignOnIDResponseAttribute>();
    }
}
