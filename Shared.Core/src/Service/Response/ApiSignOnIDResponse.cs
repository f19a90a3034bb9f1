/*
 * Describes the result of a sign-on ID step: security text and image, tokens, biometric state,
 * user names and a list of named attributes.
 */
using System.Collections.Generic;
using Shared.Core.Models.Enums;

namespace Shared.Core.Service.Response
{ 
	public class ApiSignOnIDResponse
	{ 
		public bool Success { get; set; }
		public string SecurityText { get; set; }
		public string SecurityImageURL { get; set; }
		public string InitialPageURL { get; set; }
		public byte[] UserToken { get; set; }
		public string BiometricContinueToken { get; set; }
		public int BiometricStatus { get; set; }
		public string SavedUserName { get; set; }
		/// <summary>
		/// Kept as a string, not a DateTime, so any parsing is left to the code that reads it.
		/// </summary>
		public string LastLoginUtc { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Service { get; set; }
		public string SignOnToken { get; set; }
		public IList<ApiSignOnIDResponseAttribute> Attributes { get; set; }
	} 

	public class ApiSignOnIDResponseAttribute
    { 
        public ApiSignOnIDResponseAttributeAction Actions { get; set; }
        public string Name { get; set; } 
        /// <summary>
        /// Typed as object, so the value's runtime type depends on how the response was built.
        /// </summary>
        public object Value { get; set; } 
	} 
}
