/*
 * Declares the app's session: sign-on state and identity, device registration, maintenance status,
 * saved-user and biometric tokens, mobile deposit, and generic request methods. Most calls return
 * a MobileResponse, and the typed requests pair it with a result object in a tuple.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    public interface ISession
    {
        string SessionId { get; set; }
        SessionStatus SessionStatus { get; set; }
        string BaseUrl { get; set; }
        string CookieName { get; set; }
        /// <summary>
        /// Properties with only a getter, such as this one and IsAuthenticated, can't be set
        /// through the interface; their values come from the implementation.
        /// </summary>
        bool IsDeviceRegistered { get; }
        string SecurityText { get; }
        byte[] SecurityImage { get; }
        string DeviceId { get; set; }
        string DeviceType { get; set; }
        AdImage[] AdImageList { get; set; }
        bool IsMaintenance { get; set; }
        string MaintenanceMessage { get; set; }
        bool IsMaintenanceBypass { get; set; }
        byte[] LastUserToken { get; set; }
        string LastSavedUserName { get; set; }
        bool IsSignOnTask { get; set; }
        bool IsAuthenticated { get; }
        string MaintenanceCode { get; set; }
        bool HasContinueToken { get; }
        string Service { get; }
        int DeviceOptions { get; set; }
        string FirstName { get; }
        string LastName { get; }
        DateTime LastLoginUtc { get; }
        bool SessionInitialized { get; }
        string SignOnToken { get; set; }
        /// <summary>
        /// Three ways to sign on are declared. The first is one call with name and password, and
        /// the second is the two-call SignOnStep1 and SignOnStep2 split. The third is the token
        /// overload further down, which also takes byte-array user and password tokens and a
        /// biometric flag.
        /// </summary>
        Task<MobileResponse> SignOn(string signOnName, string password, bool saveUser);
        Task<MobileResponse> SignOnStep1(string signOnName);
        Task<MobileResponse> SignOnStep2(string password, bool saveUser);
        Task<MobileResponse> RequestDeviceRegistration();
        Task<MobileResponse> ValidateRegisterDevice(string code);
        Task<MobileResponse> DepositCheck(string acctRow, string amount);
        Task<MobileResponse> LoadAdImages();
        Task<MobileResponse> CheckMaintenanceStatus();
        Task<MobileResponse> CheckSessionStatus();
        Task<MobileResponse> RemoveBiometricDevice();
        Task<MobileResponse> ValidateAdminCode(string code);
        Task<MobileResponse> RemoveSavedUser(byte[] userToken);
        Task<MobileResponse> SignOn(string signOnName, byte[] userToken, string password, byte[] passwordToken, bool saveUser, bool isBioRequest);
        Task<MobileResponse> ValidateCredentials(string signOnName, byte[] userToken, string password, bool isBioRequest);
        /// <summary>
        /// The byte-array user token is passed to the biometric and saved-user calls around here;
        /// keyType defaults to 0.
        /// </summary>
        Task<MobileResponse> EnableBiometric(byte[] userToken, byte[] data, int keyType = 0);
        Task<MobileResponse> RemoveBiometric(byte[] userToken);
        Task<MobileResponse> InitializeSession();
        void Logout();
        IMobileDepositInfo MobileDepositInfo { get; }
        /// <summary>
        /// HttpMethod here is Shared.Core.Models.HttpMethod. R needs a public parameterless
        /// constructor, and the overloads without a timeout leave the timeout to the
        /// implementation. SendRawRequestAsync narrows R to Base64 subtypes.
        /// </summary>
        Task<Tuple<MobileResponse, R>> SendApiRequestAsync<R>(string action, HttpMethod method, object requestData) where R : class, new();
        Task<Tuple<MobileResponse, R>> SendApiRequestAsync<R>(string action, HttpMethod method, object requestData, int timeout) where R : class, new();
        Task<Tuple<MobileResponse, R>> SendRestApiRequestAsync<R>(string action, HttpMethod method, object requestData = null) where R : class, new();
        Task<Tuple<MobileResponse, R>> SendRestApiRequestAsync<R>(string action, HttpMethod method, object requestData, int timeout) where R : class, new();
        Task<Tuple<MobileResponse, R>> SendRawRequestAsync<R>(String action, HttpMethod method, object requestData, int timeout) where R : Base64, new();
    }
}
