/*
 * Keeps the client's copy of a server session and sends every server call for it through one HTTP
 * path. The session state includes the session cookie value, sign-on status, user details, tokens,
 * ad images and maintenance flags. Most public operations run a request on a background task and
 * hand the result back through a TaskCompletionSource. They copy fields from the typed reply into
 * the session only when data came back with no error. SendRequestAsync builds a fresh HttpClient
 * per call, attaches the session cookie under CookieName, adds device headers and lets an
 * IApiResponse strategy parse the body. It turns HTTP and exception failures into error types on a
 * MobileResponse instead of throwing. Set-Cookie headers on replies update SessionId, so later
 * calls carry it. InitializeSession is the only call that can replace CookieName with a name sent
 * by the server.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using Shared.Core.Extensions;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Service.Request;
using Shared.Core.Service.Response;
using Shared.Core.Services.Response;

using Xamarin.Forms;

namespace Shared.Core.Services
{
    public class Session : ISession
    {

        #region " Members "

        /// <summary>
        /// Default request timeout in seconds, also used when a caller passes zero or a negative
        /// timeout.
        /// </summary>
        private const int TIMEOUT = 30;
        /// <summary>
        /// Timeout in seconds for the sign-on, sign-on step and credential validation calls.
        /// </summary>
        private const int SIGNON_TIMEOUT = 60;
        /// <summary>
        /// Timeout in seconds for CheckSession and IntializeSession calls.
        /// </summary>
        private const int CHECKSESSION_TIMEOUT = 15;

        private bool _IsMaintenance = default(bool);
        /// <summary>
        /// Backing flag for IsMaintenanceBypass; Logout and CheckMaintenanceStatus read it
        /// directly, so they skip the getter's one-day expiry check.
        /// </summary>
        private bool _IsMaintenanceBypass = default(bool);

        /// <summary>
        /// UTC time the bypass was switched on, or DateTime.MinValue when it is off; the
        /// IsMaintenanceBypass getter compares it against now minus one day.
        /// </summary>
        private DateTime _dateMaintenanceBypass = DateTime.MinValue;

        private string _maintenanceCode = null;

        private readonly IDeviceHelper _deviceHelper;
        private readonly IDeviceSettings _deviceSettings;
        private readonly ICustomerSettings _customerSettings;

        /// <summary>
        /// Biometric continue token from the last successful sign-on or credential check;
        /// EnableBiometric sends it and clears it on success.
        /// </summary>
        private string _ContinueToken;

        private IMobileDepositInfo _mobileDepositInfo;

        /// <summary>
        /// Set while an InitializeSession request is in flight, so overlapping calls return at once
        /// instead of sending a second request.
        /// </summary>
        private bool _isInitializingSession;

        #endregion

        #region " Constructors "
        /// <summary>
        /// Fills device identity and transport settings once from the injected settings and
        /// helpers. For example, DeviceType becomes "iOS:Tablet" on an iPad and "Android:Phone" on
        /// an Android phone.
        /// </summary>
        public Session(IDeviceHelper deviceHelper, IDeviceSettings deviceSettings, ICustomerSettings customerSettings)
        {
            _deviceHelper = deviceHelper;
            _deviceSettings = deviceSettings;
            _customerSettings = customerSettings;

            DeviceId = _deviceSettings.DeviceID;
            DeviceOptions = App.Current.SupportedSessionOptions;
            CookieName = _customerSettings.DefaultCookieName;
            BaseUrl = _deviceSettings.CurrentEnvironmentDefinition.BaseUrl(true);
            DeviceType = $"{Device.OnPlatform("iOS:", "Android:", "WinPhone")}{(Device.Idiom == TargetIdiom.Tablet ? "Tablet" : "Phone")}";
            UserAgent = _deviceHelper.GetUserAgent();
        }

        /// <summary>
        /// Copies identity and maintenance state from another session. Cookie name, base URL,
        /// sign-on token and continue token are not copied. Reading session.IsMaintenanceBypass
        /// runs that session's expiry check first. Assigning it through the setter here stamps the
        /// bypass time with the current time, so an imported bypass starts a fresh one-day window.
        /// </summary>
        public void ImportFromSession(ISession session)
        {
            SessionId = session.SessionId;
            SessionStatus = session.SessionStatus;
            LastSavedUserName = session.LastSavedUserName;
            LastUserToken = session.LastUserToken;
            FirstName = session.FirstName;
            LastName = session.LastName;
            LastLoginUtc = session.LastLoginUtc;
            IsMaintenance = session.IsMaintenance;
            IsMaintenanceBypass = session.IsMaintenanceBypass;
        }
        #endregion

        #region " ISession - Properties "
        public string SessionId { get; set; }
        public SessionStatus SessionStatus { get; set; }

        /// <summary>
        /// Reads the status of App.Current.Session rather than this instance's own field. It relies
        /// on the numeric order of SessionStatus: every value at or above LoggedInGuid counts as
        /// signed in, and so does SignOnTask. Reordering the enum changes the result.
        /// </summary>
        public bool IsAuthenticated => (int)App.Current.Session.SessionStatus >= (int)SessionStatus.LoggedInGuid || (App.Current.Session.SessionStatus == SessionStatus.SignOnTask);

        public string BaseUrl { get; set; }
        public string SignOnToken { get; set; }
        public bool IsSignOnTask { get; set; }

        public string CookieName { get; set; }
        public bool IsDeviceRegistered { get; private set; }
        /// <summary>
        /// Set by SignOnStep1 from the server reply and cleared by a successful SignOnStep2.
        /// </summary>
        public string SecurityText { get; private set; }
        public byte[] SecurityImage { get; private set; }
        public string DeviceId { get; set; }
        public int DeviceOptions { get; set; }
        public string DeviceType { get; set; }
        public string UserAgent { get; private set; }

        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public DateTime LastLoginUtc { get; private set; }

        public string Service { get; private set; }

        public bool SessionInitialized { get; private set; }

        public AdImage[] AdImageList { get; set; }
        /// <summary>
        /// Must be assigned before SignOn is called, which runs both the pre- and post-sign-on
        /// services.
        /// </summary>
        public IPreSignOnService _preSignOnService { get; set; }
        public IPostSignOnService _postSignOnService { get; set; }
        public byte[] LastUserToken { get; set; }

        public string LastSavedUserName { get; set; }

        /// <summary>
        /// True between a sign-on or credential check that returned a continue token and a
        /// successful EnableBiometric.
        /// </summary>
        public bool HasContinueToken => _ContinueToken != null;

        public bool IsMaintenance
        {
            get { return _IsMaintenance; }
            set
            {
                _IsMaintenance = value;
            }
        }

        public string MaintenanceMessage { get; set; }

        /// <summary>
        /// The bypass lasts one day from when it was switched on. For example, with a bypass set
        /// Monday at 10:00 UTC, the first read after Tuesday 10:00 UTC resets both the flag and its
        /// timestamp and returns false. Reading this property can therefore change state.
        /// </summary>
        public bool IsMaintenanceBypass
        {
            get
            {
                if (_IsMaintenanceBypass == true)
                {
                    if (_dateMaintenanceBypass < DateTime.UtcNow.AddDays(-1))
                    {
                        _IsMaintenanceBypass = false;
                        _dateMaintenanceBypass = DateTime.MinValue;
                    }
                }
                return _IsMaintenanceBypass;
            }
            set
            {
                _IsMaintenanceBypass = value;
                _dateMaintenanceBypass = (value) ? DateTime.UtcNow : DateTime.MinValue;
            }
        }

        public string MaintenanceCode
        {
            get { return _maintenanceCode; }
            set
            {
                _maintenanceCode = value;
            }
        }

        /// <summary>
        /// Created on first access; the same instance keeps the captured check images until
        /// DepositCheck succeeds and clears them.
        /// </summary>
        public IMobileDepositInfo MobileDepositInfo => _mobileDepositInfo ?? (_mobileDepositInfo = new MobileDepositInfo());
        #endregion

        #region " ISession - Methods "
        /// <summary>
        /// Password sign-on without tokens and without a biometric request.
        /// </summary>
        public Task<MobileResponse> SignOn(string signOnName, string password, bool saveUser)
        {
            return SignOn(signOnName, null, password, null, saveUser, false);
        }

        /// <summary>
        /// *******************
        /// Sign on method for signing in the user with either username/password or biometric.
        /// *******************
        /// </summary>
        /// <param name="signOnName"></param>
        /// <param name="userToken"></param>
        /// <param name="password"></param>
        /// <param name="passwordToken"></param>
        /// <returns></returns>
        public Task<MobileResponse> SignOn(string signOnName, byte[] userToken, string password, byte[] passwordToken, bool saveUser, bool isBioRequest)
        {
            // The request runs on a thread-pool task, and the returned task completes when that
            // work sets the result.
            var taskComplete = new TaskCompletionSource<MobileResponse>();
            Task.Run(async () =>
            {
                // The pre-sign-on service turns the collected SignOnStep into the object actually
                // posted to the server.
                var signonRequest = await _preSignOnService.PerformAsync(new SignOnStep { RequestSaveUser = saveUser, RequestBioMetric = isBioRequest, SignOnName = signOnName, Password = password, UserToken = userToken, PswdToken = passwordToken });
                var response = await SendApiRequestAsync<ApiSignOnIDResponse>("/api/auth/Signon", HttpMethod.Post, signonRequest, SIGNON_TIMEOUT);
                // Session fields change only when typed data came back and the envelope reports no
                // error; otherwise the response is passed through unchanged.
                if (response.Item2 != null && !response.Item1.HasError)
                {
                    // A redirect sent by the server takes precedence; otherwise the user goes to
                    // the initial page named in the reply.
                    if (response.Item1.RedirectUrl == null)
                    {
                        response.Item1.RedirectUrl = response.Item2.InitialPageURL;
                    }

                    response.Item1.HasError = false;
                    response.Item1.ErrorType = ResponseErrorType.Success;
                    // Here the status is set to LoggedInSecure regardless of what the server
                    // reported, unlike SignOnStep2, which takes the server's status.
                    response.Item1.SessionStatus = SessionStatus.LoggedInSecure;

                    SessionStatus = SessionStatus.LoggedInSecure;

                    LastUserToken = response.Item2.UserToken;
                    LastSavedUserName = response.Item2.SavedUserName;

                    _ContinueToken = response.Item2.BiometricContinueToken;

                    FirstName = response.Item2.FirstName;
                    LastName = response.Item2.LastName;

                    // A null timestamp and an unparsable one both give DateTime.MinValue.
                    if (response.Item2.LastLoginUtc != null)
                    {
                        // The server time is parsed with the device culture and then marked as UTC
                        // without conversion. A string that cannot be parsed gives
                        // DateTime.MinValue.
                        DateTime lastLogin;
                        LastLoginUtc = DateTime.TryParse(response.Item2.LastLoginUtc, out lastLogin) ? DateTime.SpecifyKind(lastLogin, DateTimeKind.Utc) : DateTime.MinValue;
                    }
                    else
                    {
                        LastLoginUtc = DateTime.MinValue;
                    }

                    Service = response.Item2.Service;
                    SignOnToken = response.Item2.SignOnToken;

                }

                // Runs after every attempt, including failures, in which case it receives null.
                await _postSignOnService.PerformAsync(response.Item2);

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Sign-on step 1, validate input data used and forward to page that collects the answer
        /// to the security question.
        /// </summary>
        /// <param name="signOnName"></param>
        /// <returns></returns>
        public Task<MobileResponse> SignOnStep1(string signOnName)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {

                // Only the sign-on name is sent. On success the security text from the reply is
                // kept for the question page.
                var response = await SendApiRequestAsync<ApiSignOnIDResponse>("/api/auth/SignonStep1", HttpMethod.Post, new SignOnStep() { SignOnName = signOnName }, SIGNON_TIMEOUT);
                if (response.Item2 != null && !response.Item1.HasError)
                {
                    SecurityText = response.Item2.SecurityText;
                }

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Sign-on step 2, data entered by the user is used to determine whether the
        /// user will be taken to the set security image page or the question page.
        /// if the user has already submitted the answer to the question then they go
        /// straight back to the sign-on page.
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public Task<MobileResponse> SignOnStep2(string password, bool saveUser)
        {
            // Same background pattern as SignOn; only the password and the save-user choice are
            // posted.
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {

                var response = await SendApiRequestAsync<ApiSignOnIDResponse>("/api/auth/SignonStep2", HttpMethod.Post, new SignOnStep() { Password = password, RequestSaveUser = saveUser }, SIGNON_TIMEOUT);

                // Like SignOn, session fields change only when data came back and no error is
                // reported.
                if (response.Item2 != null && !response.Item1.HasError)
                {
                    // Clears the security prompt data from the question flow once this step
                    // succeeds.
                    SecurityImage = null;
                    SecurityText = null;
                    // The status comes from the parsed response envelope rather than being fixed
                    // as in SignOn.
                    SessionStatus = response.Item1.SessionStatus;

                    if (response.Item1.RedirectUrl == null)
                    {
                        response.Item1.RedirectUrl = response.Item2.InitialPageURL;
                    }

                    LastUserToken = response.Item2.UserToken;

                    LastSavedUserName = response.Item2.SavedUserName;

                    _ContinueToken = response.Item2.BiometricContinueToken;

                    this.FirstName = response.Item2.FirstName;
                    this.LastName = response.Item2.LastName;
                    
                    if(response.Item2.LastLoginUtc != null)
                    {
                        DateTime lastLogin;
                        this.LastLoginUtc = DateTime.TryParse(response.Item2.LastLoginUtc, out lastLogin) ? DateTime.SpecifyKind(lastLogin, DateTimeKind.Utc) : DateTime.MinValue;
                    }
                    else 
                    {
                        this.LastLoginUtc = DateTime.MinValue;
                    }

                    Service = response.Item2.Service;
                    SignOnToken = response.Item2.SignOnToken;

                }

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Validates if the user has a valid device token and device, checks if they have a saved user and password.
        /// Used to determine if we direct the user to the login screen where the username and password are filled in.
        /// </summary>
        /// <returns></returns>
        public Task<MobileResponse> RequestDeviceRegistration()
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                // Posts with no body; only the MobileResponse status is returned to the caller.
                var response = await SendApiRequestAsync<object>("/api/Device/MobileRequestRegistration", HttpMethod.Post, null);

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> ValidateRegisterDevice(string code)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                // Posts the registration code to the same endpoint as RequestDeviceRegistration;
                // only the body differs.
                var response = await SendApiRequestAsync<object>("/api/Device/MobileRequestRegistration", HttpMethod.Post, new MobileValidateRegistration { RegistrationCode = code });

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> DepositCheck(string acctRow, string amount)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                // Sends both check images held in MobileDepositInfo with a 120 second timeout,
                // longer than other calls.
                var response = await SendApiRequestAsync<object>("/Api/Deposit/DepositCheck", HttpMethod.Post, new DepositCheck
                {
                    Amount = amount,
                    AccountRow = acctRow,
                    BackSideCheck = MobileDepositInfo.CheckBack,
                    FrontSideCheck = MobileDepositInfo.CheckFront
                    
                }, timeout: 120);
                
                // Success starts from the envelope's error flag. If a payload came back, its value
                // converted to bool decides instead and overwrites HasError. For example, a
                // payload of false marks the call failed even when the envelope reported no error.
                if(response.Item1 != null){
                    bool isSuccess = !response.Item1.HasError;
                    if(response.Item2 != null){
                        isSuccess = Convert.ToBoolean(response.Item2);
                        if(isSuccess){
                            response.Item1.ErrorType = ResponseErrorType.Success;
                        }
                        response.Item1.HasError = !isSuccess;
                    }

                    // Images are cleared only on success, so a failed deposit can be retried with
                    // the same captured images.
                    if(isSuccess){
                        MobileDepositInfo.ClearCheckImages();
                    }
                }

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Clears local session data and if available sends a non-blocking request to server to 
        /// notify it that the session is logged out.
        /// </summary>
        public void Logout()
        {
            // clear session data
            SessionStatus = SessionStatus.Valid;
            // While a bypass flag is set, maintenance state survives logout; otherwise the
            // maintenance flag and message are reset.
            if (!_IsMaintenanceBypass)
            {
                _IsMaintenance = false;
                MaintenanceMessage = null;
            }

            // Without a session id no server call is made, and this early return also leaves
            // SessionInitialized unchanged.
            if (string.IsNullOrEmpty(SessionId)) return;

            // fire and forget, dosen't matter what server response is we have cleared local session information.
            Task.Run(async () =>
            {
                // The sign-out request still carries the old session cookie; the outcome is
                // ignored.
                var response = await SendApiRequestAsync<object>("/Api/Auth/SignOut", HttpMethod.Post, null);
                // The session id is cleared only after the sign-out request finishes, whatever its
                // result.
                SessionId = null;
            });
            // Set immediately, before the background sign-out has completed.
            this.SessionInitialized = false;
        }

        /// <summary>
        /// Checks credentials without changing sign-in status or user details; only a new continue
        /// token is stored on success. Saving the user is never requested, and no password token is
        /// sent.
        /// </summary>
        public Task<MobileResponse> ValidateCredentials(string signOnName, byte[] userToken, string password, bool isBioRequest)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                var signonRequest = new SignOnStep { RequestSaveUser = false, RequestBioMetric = isBioRequest, SignOnName = signOnName, Password = password, UserToken = userToken, PswdToken = null };

                var response = await SendApiRequestAsync<ApiSignOnIDResponse>("/api/auth/ValidateCredentials", HttpMethod.Post, signonRequest, SIGNON_TIMEOUT);
                if (response.Item2 != null && !response.Item1.HasError)
                {
                    response.Item1.HasError = false;
                    response.Item1.ErrorType = ResponseErrorType.Success;

                    _ContinueToken = response.Item2.BiometricContinueToken;
                }

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Unlike most methods here, it runs on the caller's context rather than on Task.Run, and
        /// the default response built first is replaced by the call's result.
        /// </summary>
        public async Task<MobileResponse> CheckSessionStatus()
        {
            MobileResponse response = new MobileResponse { HasError = false };
            var result = await SendApiRequestAsync<CheckSessionResponse>("/api/Auth/CheckSession", HttpMethod.Post, null, CHECKSESSION_TIMEOUT);
            response = result.Item1;
            if (result.Item2 != null && !result.Item1.HasError)
            {
                // Outside maintenance, a negative CheckAfter marks the session as ended with a
                // SessionStatus error. A negative maintenance status with a valid session only
                // shows a warning toast.
                if (!IsMaintenance && !IsMaintenanceBypass)
                {
                    if (result.Item2.CheckAfter < 0)
                    {
                        result.Item1.HasError = true;
                        result.Item1.ErrorType = ResponseErrorType.SessionStatus;
                    }
                    else if (result.Item1.MaintenanceStatus < 0)
                    {
                        // The toast is posted to the main thread because this code may be running
                        // off it.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            App.Current.LayoutManager.AddToastAlert("Warn", "We are beginning Maintenance.  Please complete your work.");
                        });
                    }
                }
                else if (result.Item1.MaintenanceStatus == 0 && Device.Idiom != TargetIdiom.Tablet)
                {
                    // During maintenance or a bypass, a server status of 0 on a non-tablet device
                    // means maintenance has ended. All maintenance state is reset and the app is
                    // sent back to the login flow.
                    _dateMaintenanceBypass = DateTime.MinValue;
                    _maintenanceCode = MaintenanceMessage = null;
                    _IsMaintenance = _IsMaintenanceBypass = false;
                    BridgeActionTask bridgeTask = new BridgeActionTask(BridgeAction.Login, null);
                    App.Current.LayoutManager.HandleBridgeRequest(bridgeTask, null, null);
                }
            }
            return response;
        }

        public Task<MobileResponse> LoadAdImages()
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                MobileResponse response = new MobileResponse { HasError = false };
                // An existing non-empty list is kept and a successful empty response is returned
                // without a request.
                if (AdImageList == null || AdImageList.Length == 0)
                {
                    var adImagesResponse = await SendApiRequestAsync<System.Collections.Generic.List<AdImage>>("/api/Marketing/GetAdImageList", HttpMethod.Post, null);
                    response = adImagesResponse.Item1;
                    if (adImagesResponse.Item2 != null && !adImagesResponse.Item1.HasError)
                    {
                        AdImageList = adImagesResponse.Item2.ToArray();
                    }
                    else
                    {
                        // A failed load leaves the list null, so the next call tries again.
                        AdImageList = null;
                    }
                }
                taskComplete.TrySetResult(response);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Makes no server call: after a short delay it sets a fixed maintenance message, turns
        /// maintenance on unless a bypass flag is set, and always reports success.
        /// </summary>
        public Task<MobileResponse> CheckMaintenanceStatus()
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                // delay to let vent process toast message.
                await Task.Delay(500);
                MobileResponse response = new MobileResponse { HasError = false };
                MaintenanceMessage = "We are making our app better for you. Thank you for your patience.";
                if (!_IsMaintenanceBypass)
                {
                    _IsMaintenance = true;
                }
                taskComplete.TrySetResult(response);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> EnableBiometric(byte[] userToken, byte[] data, int keyType = 0)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            // call server api, to set device settings.
            Task.Run(async () =>
            {

                // Sends the stored continue token together with the device key; keyType defaults
                // to 0 when the caller omits it.
                var response = await SendApiRequestAsync<Object>("/api/auth/EnableBiometric", HttpMethod.Post, new EnableBiometricRequest()
                {
                    BiometricContinueToken = _ContinueToken,
                    DeviceKey = data,
                    KeyType = keyType,
                    UserToken = userToken
                });
                if (response.Item1 != null && !response.Item1.HasError)
                {
                    // Clearing the token makes HasContinueToken false, so a second enable needs a
                    // new sign-on or credential check.
                    _ContinueToken = null;
                }

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> RemoveBiometric(byte[] userToken)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            // call server api, to set device settings.
            Task.Run(async () =>
            {

                // The user token byte array itself is the request body.
                var response = await SendApiRequestAsync<Object>("/api/auth/RemoveBiometric", HttpMethod.Post, userToken);

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> RemoveBiometricDevice()
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            // call server api, to set device settings.
            Task.Run(async () =>
            {

                // Posts with no body.
                var response = await SendApiRequestAsync<Object>("/api/auth/RemoveBiometricDevice", HttpMethod.Post, null);

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> RemoveSavedUser(byte[] userToken)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            // call server api, to set device settings.
            Task.Run(async () =>
            {

                // The user token byte array itself is the request body.
                var response = await SendApiRequestAsync<Object>("/api/auth/RemoveSavedUser", HttpMethod.Post, userToken);

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        public Task<MobileResponse> ValidateAdminCode(string code)
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            // call server api, to set device settings.
            Task.Run(async () =>
            {

                // The code travels in the URL query string, and the POST has no body.
                var response = await SendApiRequestAsync<Object>($"/api/Device/ValidateAdminCode?code={code}", HttpMethod.Post, null);

                taskComplete.TrySetResult(response.Item1);

            });

            return taskComplete.Task;
        }

        /// <summary>
        /// Sends/gets mobile device information to/from the web.  This is currently used to set/get
        /// if the device has been disabled by the admin or that an update screen should be displayed.
        /// </summary>
        /// <returns></returns>
        public Task<MobileResponse> InitializeSession()
        {
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            // call server api, to set device settings.  In the case of this call we are making a POST but not expecting any information
            // back from the web.  We are setting the device properties, and the user agent information.  It will update the login count
            // and last login counts.

            if (_isInitializingSession)
            {
                // An overlapping call completes with a null MobileResponse, so callers must allow
                // for null here.
                taskComplete.TrySetResult(null);
                return taskComplete.Task;
            }
            
            Task.Run(async () =>
            {
                // The flag is raised inside the background task and lowered only after the result
                // is set.
                _isInitializingSession = true;
                var initRequest = new DeviceInitializeRequest();
                // The app version sent to the server is fixed at 4.0.
                initRequest.AppVersion = 4.0m;
                initRequest.DeviceNumber = DeviceId;
                initRequest.DeviceOptions = this.DeviceOptions;

                // Calls SendRequestAsync directly so it can pass isInitialize, the only path that
                // lets the server replace CookieName.
                var response = await SendRequestAsync(
                    new ApiResponse<DeviceInitializeResponse>(),
                    "/api/Device/IntializeSession", HttpMethod.Post, initRequest,
                    CHECKSESSION_TIMEOUT, isInitialize: true);

                if (response.Item2 != null && !response.Item1.HasError)
                {
                    // A negative maintenance status switches maintenance on; the server's message
                    // is kept only in that case.
                    IsMaintenance = response.Item2.MaintenanceStatus < 0;
                    MaintenanceMessage = (IsMaintenance) ? response.Item2.MaintenanceText : null;

                    // Hosts sent by the server are added to the bridge whitelist.
                    Models.Bridge.AddWhiteList(response.Item2.AdditionalHosts);

                    // Creates the customer config if it is missing, then overwrites its feature
                    // flags and review prompt settings with the server values.
                    if (_customerSettings.Config == null)
                    {
                        _customerSettings.Config = new Models.InitialConfig();
                    }
                    _customerSettings.Config.FeatureFlags = response.Item2.FeatureFlags;
                    _customerSettings.Config.ReviewPromptDayInterval = response.Item2.ReviewPromptDayInterval;
                    _customerSettings.Config.ReviewPromptDayThreshold = response.Item2.ReviewPromptDayThreshold;
                    // Set only after a successful initialization; Logout resets it when it sends a
                    // sign-out.
                    SessionInitialized = true;
                }

                taskComplete.TrySetResult(response.Item1);
                _isInitializingSession = false;
                
            });
            
            return taskComplete.Task;
        }

        /// <summary>
        /// REST variants use RestApiResponse, whose body is parsed even for non-success HTTP status
        /// codes; the default timeout is 30 seconds.
        /// </summary>
        public Task<Tuple<MobileResponse, R>> SendRestApiRequestAsync<R>(string action, HttpMethod method, object requestData = null) where R : class, new()
        {
            return SendRequestAsync<R>(new RestApiResponse<R>(), action, method, requestData, TIMEOUT);
        }

        public Task<Tuple<MobileResponse, R>> SendRestApiRequestAsync<R>(string action, HttpMethod method, object requestData, int timeout) where R : class, new()
        {
            return SendRequestAsync<R>(new RestApiResponse<R>(), action, method, requestData, timeout);
        }
        /// <summary>
        /// Standard API variants use ApiResponse and need a success status code before the body is
        /// parsed.
        /// </summary>
        public Task<Tuple<MobileResponse, R>> SendApiRequestAsync<R>(string action, HttpMethod method, object requestData) where R : class, new()
        {
            return SendRequestAsync<R>(new ApiResponse<R>(), action, method, requestData, TIMEOUT);
        }
        public Task<Tuple<MobileResponse, R>> SendApiRequestAsync<R>(string action, HttpMethod method, object requestData, int timeout) where R : class, new()
        {
            return SendRequestAsync<R>(new ApiResponse<R>(), action, method, requestData, timeout);
        }

        [Obsolete("SendMvcRequestAsync is deprecated, use SendApiRequestAsync instead.", false)]
        public Task<Tuple<MobileResponse, R>> SendMvcRequestAsync<R>(string action, HttpMethod method, object requestData) where R : class, new()
        {
            return SendRequestAsync<R>(new MvcResponse<R>(), action, method, requestData, TIMEOUT);
        }

        [Obsolete("SendMvcRequestAsync is deprecated, use SendApiRequestAsync instead.", false)]
        public Task<Tuple<MobileResponse, R>> SendMvcRequestAsync<R>(string action, HttpMethod method, object requestData, int timeout) where R : class, new()
        {
            return SendRequestAsync<R>(new MvcResponse<R>(), action, method, requestData, timeout);
        }

        /// <summary>
        /// Raw variant for Base64 results: the body is read as bytes and handed to RawResponse.
        /// </summary>
        public Task<Tuple<MobileResponse, R>> SendRawRequestAsync<R>(string action, HttpMethod method, object requestData, int timeout) where R : Base64, new()
        {
            return SendRequestAsync<R>(new RawResponse<R>(), action, method, requestData, timeout);
        }

        /// <summary>
        /// Builds a new handler, cookie container and client for each call. It sends the request,
        /// parses the body through the given response strategy and copies that strategy's status
        /// fields into a MobileResponse. It returns the MobileResponse together with the parsed
        /// data, which stays null on any failure. Exceptions are caught and mapped to error types,
        /// so callers never see them.
        /// </summary>
        private async Task<Tuple<MobileResponse, R>> SendRequestAsync<R>(IApiResponse<R> response, string action, HttpMethod method, object requestData, int timeout, bool isInitialize = false) where R : class, new()
        {
            var mobileResponse = new MobileResponse()
            {
                Method = method
            };

            R responseData = null;

            try
            {
                // Only the session cookie is placed in the container; no other cookies carry over
                // between calls.
                var cookies = new CookieContainer();
                using (System.Net.Http.HttpClientHandler handler = new System.Net.Http.HttpClientHandler())
                {
                    handler.CookieContainer = cookies;

                    // The session cookie is sent only when both the cookie name and the session id
                    // are non-blank, so calls made before a session id is known go without it.
                    if (!string.IsNullOrWhiteSpace(this.CookieName) && !string.IsNullOrWhiteSpace(this.SessionId))
                    {
                        cookies.Add(new Uri(this.BaseUrl), new Cookie(this.CookieName, this.SessionId));
                    }

                    SetupHandlerProxy(handler);

                    // create a client access for mvc controllers.
                    using (var client = new System.Net.Http.HttpClient(handler, false))
                    {
                        if (timeout <= 0) timeout = TIMEOUT;

                        client.Timeout = TimeSpan.FromSeconds(timeout);
                        client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", this.UserAgent);
                        // The device header joins the device id and the current session options
                        // with a tilde; for example, id "D1" with options 5 gives "D1~5". It reads
                        // App.Current.SupportedSessionOptions again rather than the DeviceOptions
                        // property.
                        client.DefaultRequestHeaders.TryAddWithoutValidation("X-Device", $"{this.DeviceId}~{App.Current.SupportedSessionOptions.ToString()}");
                        client.DefaultRequestHeaders.TryAddWithoutValidation("X-Device-Type", this.DeviceType);

                        // ConfigureAwait(false) lets the rest of this method continue off the UI
                        // context.
                        using (var httpResponse = await SendHttpClientRequest(client, action, method, requestData).ConfigureAwait(false))
                        {
                            // REST responses go on to parsing whatever the status code; other
                            // kinds need a success code, and a failure status becomes
                            // NetworkError.
                            if (response is RestApiResponse<R> || httpResponse.IsSuccessStatusCode)
                            {
                                if (httpResponse.Content != null)
                                {
                                    // The cookie is extracted before the body is read, so even an
                                    // empty body still updates SessionId.
                                    ExtractHttpResponseCookie(httpResponse);

                                    var responseContent = await httpResponse.Content.ReadAsStringAsync();
                                    if (string.IsNullOrWhiteSpace(responseContent))
                                    {
                                        // an empty response body is treated as a failed call.
                                        mobileResponse.HasError = true;
                                        mobileResponse.ErrorType = ResponseErrorType.FunctionFailed;
                                    }
                                    else
                                    {
                                        // For Base64 results the content is read a second time as
                                        // bytes; the string read above is still needed for the
                                        // empty-body check.
                                        if (typeof(R) == typeof(Base64))
                                        {
                                            byte[] fileContents = await httpResponse.Content.ReadAsByteArrayAsync();
                                            responseData = response.Handle(fileContents, httpResponse.IsSuccessStatusCode);
                                        }
                                        else
                                        {
                                            responseData = response.Handle(responseContent, httpResponse.IsSuccessStatusCode);
                                        }

                                        mobileResponse.HasError = response.HasError;
                                        mobileResponse.SessionStatus = response.SessionStatus;
                                        mobileResponse.Messages = response.Messages;
                                        mobileResponse.RedirectUrl = response.RedirectUrl;
                                        mobileResponse.HasSessionStatus = response.HasSessionStatus;
                                        mobileResponse.MaintenanceStatus = response.MaintenanceStatus;

                                        // One time event, save the cookie name from the server to use.
                                        if (!response.HasError && isInitialize && !string.IsNullOrEmpty(response.CookieName))
                                        {
                                            this.CookieName = response.CookieName;
                                            ExtractHttpResponseCookie(httpResponse);
                                        }
                                    }
                                }
                                else
                                {
                                    mobileResponse.HasError = true;
                                    mobileResponse.ErrorType = ResponseErrorType.NetworkError;
                                }
                            }
                            else
                            {
                                mobileResponse.HasError = true;
                                mobileResponse.ErrorType = ResponseErrorType.NetworkError;
                            }
                        }
                    }
                }
            }
            catch (System.TimeoutException tex)
            {
                // Timeouts reported as TimeoutException are logged and mapped to NetworkTimeout.
                Helpers.AppCenterHelper.TrackError(tex);

                mobileResponse.HasError = true;
                mobileResponse.ErrorType = ResponseErrorType.NetworkTimeout;
            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {
                // Happens sometimes with android, but not sure why.  Suspect it happens when the request
                // dosen't complete and the os goes into background.  This can be aborted, so we can just
                // consider it a timeout event for now.
                mobileResponse.HasError = true;
                // HttpClient reports its own timeout as TaskCanceledException; this case is mapped
                // to NetworkTimeout without logging.
                mobileResponse.ErrorType = ResponseErrorType.NetworkTimeout;

            }
            catch (System.Exception ex)
            {
                Helpers.AppCenterHelper.TrackError(ex);

                mobileResponse.HasError = true;
                // An SSL failure is recognised by searching the exception text for the Java SSL
                // exception type name and is reported as a network error; every other exception
                // becomes FunctionFailed.
                if (ex.ToString().IndexOf("Javax.Net.Ssl.SSLException", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    mobileResponse.ErrorType = ResponseErrorType.NetworkError;
                }
                else
                {
                    mobileResponse.ErrorType = ResponseErrorType.FunctionFailed;
                }
            }

            return new Tuple<MobileResponse, R>(mobileResponse, responseData);
        }

        /// <summary>
        /// Uses the device helper's proxy when it returns one. An error while getting it is logged,
        /// and the request goes on without a proxy.
        /// </summary>
        private void SetupHandlerProxy(System.Net.Http.HttpClientHandler handler)
        {
            try
            {
                var proxy = _deviceHelper.GetWebProxy();
                if(proxy != null)
                {
                    handler.Proxy = proxy;
                    handler.UseProxy = true;
                }
            }
            catch(Exception e)
            {
                Helpers.AppCenterHelper.TrackError(e);
            }
        }

        /// <summary>
        /// Takes the session id from a Set-Cookie header whose name matches CookieName, keeping the
        /// value up to the first ';'. For example, "SID=abc123; path=/; HttpOnly" with CookieName
        /// "SID" splits into "SID" and "abc123; path", and the id becomes "abc123". If several
        /// headers match, the last one wins.
        /// </summary>
        private void ExtractHttpResponseCookie(System.Net.Http.HttpResponseMessage httpResponse)
        {
            // With no cookie name set there is nothing to match, so the session id is left
            // unchanged.
            if (CookieName == null)
            {
                return;
            }

            if (httpResponse.Headers.Contains("Set-Cookie"))
            {
                foreach (var cookie in httpResponse.Headers.GetValues("Set-Cookie"))
                {
                    var part = cookie.Split(new[] { '=' });
                    if (part[0] == CookieName)
                    {
                        SessionId = part[1].Split(new[] { ';' })[0].Trim();
                    }

                }
            }
        }

        async Task<System.Net.Http.HttpResponseMessage> SendHttpClientRequest(System.Net.Http.HttpClient client, string action, HttpMethod method, object requestData)
        {
            // The action is appended directly to BaseUrl, so it must begin with '/' as every
            // action here does.
            var url = this.BaseUrl + action;

            System.Net.Http.HttpContent content = null;
            // The body is JSON built with the custom contract resolver and is created only when
            // request data is given.
            if (requestData != null)
            {
                content = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(requestData,
                            new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new GenericJsonContractResolver() }));
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            }

            switch (method)
            {
                case HttpMethod.Post:
                    return await client.PostAsync(url, content);
                case HttpMethod.Put:
                    return await client.PutAsync(url, content);
                case HttpMethod.Get:
                    // For GET, the request data is turned into a query string and the JSON content
                    // is not sent.
                    if (requestData != null)
                    {
                        url = string.Format(url + "?{0}", requestData.ToQueryString());
                    }
                    return await client.GetAsync(url);
                case HttpMethod.Delete:
                    return await client.DeleteAsync(url);
                // An unhandled method yields null; SendRequestAsync then fails when reading the
                // status, and its general catch reports FunctionFailed.
                default:
                    return null;
            }
        }
        #endregion
    }
}
