/*
 * Defines response shapes for session and sign-on calls: a session status code set, a
 * standard-response contract, the two sign-on step results, and the contact, account, entity,
 * module and terms objects nested under SignOn. MvcStandardResponse<T> wraps any payload in the
 * same standard fields. The only behavior here is MobileRequestRegistration's default status.
 */
using System;
using System.Collections.Generic;

namespace Shared.Core.Service.Response
{
	public class RestResponse
    {
        /// <summary>
        /// Codes are not contiguous: closed and invalid states are negative, NotLoaded is 0, and
        /// the two logged-in states hold the top values 20 and 25, so a test such as value &gt;= 20
        /// picks out exactly those two.
        /// </summary>
        public enum SessionReturnTypes
        { 
            NotLicensed = -40, 
            NotAvailable = -35, 
            Closed = -30, 
            ClosedByAdmin = -29, 
            ClosedByNewSession = -28, 
            ClosedChangingIp = -27, 
            NotValid = -1, 
            NotLoaded = 0, 
            SignOnEntered = 1, 
            SignOnNotSetup = 2, 
            PswdChangeRequired = 5, 
            SignOnTask = 10, 
            TimedOut = 14, 
            Valid = 15, 
            LoggedInGuid = 20, 
            LoggedInSecure = 25    
        } 

        /// <summary>
        /// Nested inside RestResponse, so it is referenced as RestResponse.IStandardResponse;
        /// MvcStandardResponse&lt;T&gt; carries the same members but does not implement it.
        /// </summary>
        public interface IStandardResponse
        { 
            DeviceVersionInfo DeviceVersionInfo { get; set; } 
            SessionReturnTypes SessionStatus { get; set; } 
            string StatusText { get; set; } 
			string SessionId { get; set; } 
			string Cookie { get; set; } 
			int ReturnCode { get; set; } 
			int EventCode { get; set; } 
			string EventMessage { get; set; } 
			string ViewName { get; set; } 
			string DataName { get; set; } 
        } 
    }

    public class MobileRequestRegistration
    { 
        public string Status { get; set; } 
        /// <summary>
        /// Status starts as the string "-1", so an instance that no response has filled still holds
        /// a value rather than null.
        /// </summary>
        public MobileRequestRegistration()
        {
            Status = "-1";
        }
    }
    //Step1
    public class MvcSignOnStep1
    { 
        public string SessionId { get; set; }
        public string SecurityText { get; set; } 
        public int SecurityImageId { get; set; } 
		public string SecurityImage { get; set; } 
        public bool IsDeviceRegistered { get; set; } 
	} 

    //Step2
    public class MvcSignOnStep2
    { 
        /// <summary>
        /// Status is a plain int here, not one of the enum types, so its codes are not checked
        /// against SessionReturnTypes.
        /// </summary>
        public string Id { get; set; } 
        public int Status { get; set; } 
        public string StatusText { get; set; } 
		public int Timeout { get; set; } 
		public DateTime LastSignon { get; set; } 
        public Contact Contact { get; set; } 
        public SignOn SignOn { get; set; } 
	} 

	public class Contact
	{ 
		public int Id { get; set; } 
        public string FirstName { get; set; } 
        public string LastName { get; set; } 
        public string NickName { get; set; }
        public string FullName { get; set; } 
        public string EmailAddress { get; set; } 
	} 

    /// <summary>
    /// Available and ledger balances are doubles, each with its own as-of date.
    /// </summary>
    public class AccountSummary
    { 
        public int Row { get; set; }
        public string Name { get; set; }
        public double AvailBal { get; set; }
        public DateTime AvailDate { get; set; } 
        public double LedgerBal { get; set; } 
		public DateTime LedgerDate { get; set; } 
		public string Type { get; set; } 
		public bool ReadOnly { get; set; } 
	} 

    public class Entity
    { 
        public int Id { get; set; } 
        public string Name { get; set; } 
        public string ShortName { get; set; } 
		/// <summary>
		/// Both lists are typed List&lt;Object&gt;, so callers must inspect or cast each element
		/// themselves.
		/// </summary>
		public List<Object> Entities { get; set; } 
		public List<Object> Accounts { get; set; } 
	} 

    public class MobileRdcAccount
    { 
        public int Row { get; set; }
        public double DailyLimit { get; set; } 
        public double MonthlyLimit { get; set; } 
		public double UnUsedLimit { get; set; } 
	} 

    /// <summary>
    /// Has the same four members as SignOnTermsConditions but is a separate type, so values cannot
    /// be passed between the two without copying.
    /// </summary>
    public class MobileRdcTermsConditions
    { 
        public bool Accepted { get; set; } 
        public bool Required { get; set; } 
        public int DocumentId { get; set; } 
        public string DocumentKey { get; set; } 
	} 

    public class MobileRdc
    { 
        public bool HasAccess { get; set; } 
        public List<MobileRdcAccount> Accounts { get; set; } 
        public MobileRdcTermsConditions TermsConditions { get; set; } 
	} 

    public class Modules
    { 
        public MobileRdc MobileRdc { get; set; } 
	} 

    public class SignOnTermsConditions
    { 
        public bool Accepted { get; set; } 
        public bool Required { get; set; } 
        public int DocumentId { get; set; } 
        public string DocumentKey { get; set; } 
	} 

	public class SignOn
    { 
        public int Id { get; set; } 
        public string SignOnName { get; set; } 
        public List<AccountSummary> Accounts { get; set; } 
        public Entity Entity { get; set; } 
        public Modules Modules { get; set; } 
        public SignOnTermsConditions TermsConditions { get; set; } 
	} 

    /// <summary>
    /// Same standard fields as RestResponse.IStandardResponse, except that SessionStatus uses
    /// Models.SessionStatus instead of SessionReturnTypes; T is the payload type of Data.
    /// </summary>
    public class MvcStandardResponse<T>
    { 
        public DeviceVersionInfo DeviceVersionInfo { get; set; } 
        public Models.SessionStatus SessionStatus { get; set; } 
        public string StatusText { get; set; } 
		public string SessionId { get; set; } 
		public string Cookie { get; set; } 
		public int ReturnCode { get; set; } 
		public int EventCode { get; set; } 
		public string EventMessage { get; set; } 
		public string ViewName { get; set; } 
		public string DataName { get; set; } 
        public T Data { get; set; }
    }
}
