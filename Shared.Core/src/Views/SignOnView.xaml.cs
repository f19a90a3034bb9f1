/*
 * Builds the sign-on screen from customer settings, device settings and session state. The
 * constructor binds the view to itself, restores the last saved user and wires up the sign-on
 * panel's authentication events. It then defers work to the main thread: once the session is
 * initialized, it shows either a maintenance overlay or any pending biometric alert, and starts
 * loading ad images. Biometric prompts are attempted when the layout manager reports a successful
 * menu load or when the app's SecurityCoverState changes, and `App.Current.BioMetricDisplayed`
 * gates both paths. A successful sign-on routes either to a sign-on tasks modal or to the main
 * content, and stops listening to the layout manager.
 */
using System;
namespace Shared.Core.Views
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Shared.Core.Controls;
    using Shared.Core.Helpers;
    using Shared.Core.Interfaces;
    using Shared.Core.Models;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    public partial class SignOnView : AbsoluteLayout
    {
        /// <summary>
        /// Every ad image's tap recognizer shares this command; its integer parameter is the ad's
        /// index in `_session.AdImageList`.
        /// </summary>
        private readonly ICommand _adTapCommand;
        /// <summary>
        /// Saved user names read from device settings; the index that `OnSavedUserClick` receives
        /// is a position in this list.
        /// </summary>
        private List<string> _savedUserList;
        /// <summary>
        /// Created on the first `OnShowSavedUserList` call and reused afterwards, so the overlay is
        /// added to `Children` only once.
        /// </summary>
        private SignOnUserListView userList;
        private bool _enableSignInLocations, _isRetryingMenu, _enableSignInCustomerService, _enableSignInForgotPassword, _enableSignInEnroll;
        private string _signInFooterText;
        /// <summary>
        /// `_isShowingTouchId` is true only while `TryShowTouchId` is inside its `ShowTouchID`
        /// call, which keeps overlapping attempts from opening a second prompt.
        /// </summary>
        private bool _didShowTouchId = false, _isShowingTouchId;
        private readonly ICustomerSettings _customerSettings;
        private readonly ILayoutManager _layoutManager;
        private readonly IDeviceSettings _deviceSettings;
        private readonly IDeviceHelper _deviceHelper;
        private readonly IDiagnosticsService _diagnosticsService;
        private readonly ISession _session;

        /// <summary>
        /// This property and the four that follow raise `PropertyChanged` only when the value
        /// actually differs, so the XAML bindings (the view is its own `BindingContext`) refresh
        /// only on real changes.
        /// </summary>
        public bool EnableSignInLocations
        {
            get => _enableSignInLocations;
            set
            {
                if (_enableSignInLocations != value)
                {
                    _enableSignInLocations = value;
                    OnPropertyChanged(nameof(EnableSignInLocations));
                }
            }
        }

        /// <summary>
        /// Set to true and then back to false around the `TryLoadMenu` call in `RetryMenuCommand`,
        /// so it is true only while that call runs.
        /// </summary>
        public bool IsRetryingMenu
        {
            get => _isRetryingMenu;
            set
            {
                if (_isRetryingMenu != value)
                {
                    _isRetryingMenu = value;
                    OnPropertyChanged(nameof(IsRetryingMenu));
                }
            }
        }

        public bool EnableSignInCustomerService
        {
            get => _enableSignInCustomerService;
            set
            {
                if (_enableSignInCustomerService != value)
                {
                    _enableSignInCustomerService = value;
                    OnPropertyChanged(nameof(EnableSignInCustomerService));
                }
            }
        }

        public bool EnableSignInForgotPassword
        {
            get => _enableSignInForgotPassword;
            set
            {
                if (_enableSignInForgotPassword != value)
                {
                    _enableSignInForgotPassword = value;
                    OnPropertyChanged(nameof(EnableSignInForgotPassword));
                }
            }
        }

        public bool EnableSignInEnroll
        {
            get => _enableSignInEnroll;
            set
            {
                if (_enableSignInEnroll != value)
                {
                    _enableSignInEnroll = value;
                    OnPropertyChanged(nameof(EnableSignInEnroll));
                }
            }
        }

        /// <summary>
        /// Footer text copied from customer settings in the constructor and shown through a
        /// binding.
        /// </summary>
        public string SignInFooterText
        {
            get => _signInFooterText;
            set
            {
                if (_signInFooterText != value)
                {
                    _signInFooterText = value;
                    OnPropertyChanged(nameof(SignInFooterText));
                }
            }
        }

        /// <summary>
        /// This is an auto-property that raises no change notification, so it must be assigned
        /// before `BindingContext` is set; `SetCommands` does that in the constructor.
        /// </summary>
        public ICommand RetryMenuCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignOnView"/> class.
        /// </summary>
        public SignOnView(
            ICustomerSettings customerSettings, 
            ILayoutManager layoutManager, 
            IDeviceSettings deviceSettings, 
            IDeviceHelper deviceHelper, 
            IDiagnosticsService diagnosticsService,
            ISession session)
        {
            _customerSettings = customerSettings;
            _layoutManager = layoutManager;
            _deviceSettings = deviceSettings;
            _deviceHelper = deviceHelper;
            _diagnosticsService = diagnosticsService;
            _session = session;

            // Runs before `BindingContext = this` so that `RetryMenuCommand` already exists when
            // the bindings first read it.
            SetCommands();

            this.BindingContext = this;
            EnableSignInLocations = _customerSettings.EnableSignInLocations;
            EnableSignInCustomerService = _customerSettings.EnableSignInCustomerService;
            EnableSignInEnroll = _customerSettings.EnableSignInEnroll;
            EnableSignInForgotPassword = _customerSettings.EnableSignInForgotPassword;
            SignInFooterText = _customerSettings.SignInFooterText;

            // Lets a change to the app's SecurityCoverState retry the biometric prompt if it has
            // not been shown yet.
            App.Current.PropertyChanged += OnAppPropertyChanged;

            // Both locals are captured by the main-thread callback below; they can only change
            // from their defaults when the panel has save-user enabled.
            BioMetricStatus bioStatus = BioMetricStatus.Unknown;
            bool showChangedMessage = false;

            // Must run before any named XAML element (`SignOnFormData`, `layoutFrame`,
            // `SignOnPanel`, …) is touched below.
            this.InitializeComponent();

            if (Device.Idiom != TargetIdiom.Phone)
            {
                // On tablets and desktops the form gets top padding of 45 on iOS and 25 on Android
                // and other platforms, following `OnPlatform`'s iOS, Android, WinPhone argument
                // order.
                SignOnFormData.Padding = new Thickness(0, Device.OnPlatform<int>(45, 25, 25), 0, 0);
                this.layoutFrame.HasShadow = true;
                this.backImage.IsVisible = true;
                this.backImage.Source = "login_background.png";
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Android non-phone layouts use a thin frame padding of 2 and a neutral
                    // background, and remove the main layout's margin.
                    this.layoutFrame.Padding = new Thickness(2, 2, 2, 2);
                    this.layoutFrame.BackgroundColor = (Color)App.Current.Resources["HeavyNeutralColor"];
                    this.layoutMain.Margin = 0;
                }
            }

            if (SignOnPanel.SaveUserEnabled)
            {
                bioStatus = _deviceSettings.BioMetricStatus;    
                _savedUserList = _deviceSettings.GetSavedUserList();

                SignOnPanel.DeviceSettings = _deviceSettings;
                // The user-list icon appears only when the list has at least one entry; a null
                // list is treated as empty.
                SignOnPanel.ShowUserListIcon = _savedUserList != null && _savedUserList.Count > 0;
                SignOnPanel.UserListIconClicked += OnShowSavedUserList;

                // A remembered last user is restored only if saved users exist; otherwise
                // `LastUser` is cleared so a stale name is not offered again.
                if (_deviceSettings.LastUser != null)
                {
                    if (SignOnPanel.ShowUserListIcon)
                    {
                        var savedUser = _deviceSettings.GetSavedUser(_deviceSettings.LastUser);
                        // A biometric enrollment change invalidates this user's biometric login.
                        // The flag is turned off now, while the stored biometric removal and the
                        // alert are deferred until the session is initialized.
                        if (bioStatus == BioMetricStatus.Changed && savedUser.UsingBioMetric == true)
                        {
                            savedUser.UsingBioMetric = false;
                            showChangedMessage = true;
                        }
                        SignOnPanel.SavedUser = savedUser;
                    }
                    else
                    {
                        _deviceSettings.LastUser = null;
                    }
                }
            }

            ((INotifyPropertyChanged)_layoutManager).PropertyChanged += LayoutManagerPropertyChanged;
            
            SignOnPanel.AuthenticateSuccess += OnAuthenticateSuccess;
            SignOnPanel.AuthenticateFailed += OnAuthenticateFailed;
            SignOnPanel.AuthenticateButtonEnabled += OnAuthenticateButtonEnabled;

            this._adTapCommand = new Command<int>(OnAdClickCommand);

            // Queued on the main thread so the constructor returns first; `InitializeSession` is
            // awaited before any maintenance or biometric decision is made.
            Device.BeginInvokeOnMainThread(async () => 
            {
                await _session.InitializeSession();

                // Maintenance mode without a bypass shows the overlay and skips the biometric
                // alerts, the review prompt and ad loading entirely.
                if (_session.IsMaintenance && !_session.IsMaintenanceBypass)
                {
                    OnShowModalMaintenance();
                }
                else
                {
                    // At most one biometric alert is shown, and a detected Changed status takes
                    // precedence over Locked and Disabled.
                    if (showChangedMessage == true)
                    {
                        // The stored biometric removal runs on a background thread and is not
                        // awaited, so the alert appears while the removal proceeds.
                        Task.Run(() => 
                        {
                            _deviceSettings.RemoveBioMetric();
                        });
                        
                        await App.Current.MainPage.DisplayAlert("", _deviceSettings.BiometricLabel + " status has changed due to the addition or removal of finger prints to the device. For security reasons " + _deviceSettings.BiometricLabel + " will need to be re-enabled.", "OK");
                    }
                    else if (bioStatus == BioMetricStatus.Locked)
                    {
                        await App.Current.MainPage.DisplayAlert("", _deviceSettings.BiometricLabel + " has been temporarily disabled due to too many failures to capture the finger print.  You will need to login with your password to restore " + _deviceSettings.BiometricLabel + " usage.", "OK");
                    }
                    else if (bioStatus == BioMetricStatus.Disabled)
                    {
                        await App.Current.MainPage.DisplayAlert("", _deviceSettings.BiometricLabel + " has been previously used to login on this device but is not available and may have been locked or disabled by the device. ", "OK");
                    }

                    // After a sign-out the user chose, the review prompt is offered; otherwise the
                    // previous sign-on token is discarded. The flag is reset afterwards in either
                    // case.
                    if (App.Current.LastSignOutByUser == true)
                    {
                        _layoutManager.ReviewApp(false);
                    } 
                    else
                    {
                        App.Current.LastSignOnToken = null;
                    }

                    App.Current.LastSignOutByUser = false;

                    // Ads are fetched off the UI thread; `LoadAdImages` marshals each child add
                    // back to the main thread itself.
                    Task.Run(() => 
                    {
                        LoadAdImages(); 
                    });
                }

                // Runs in both branches, after the maintenance check and any alerts have finished.
                SignOnPanel.AutoShowTouchID = true;
            });
        }

        private void SetCommands()
        {
            this.RetryMenuCommand = new Command(
                () =>
                {
                    IsRetryingMenu = true;
                    // The flag is cleared as soon as this call returns, so bound UI reflects only
                    // the synchronous part of the retry.
                    _layoutManager.TryLoadMenu(false, true);
                    IsRetryingMenu = false;
                });
        }

        /// <summary>
        /// Handles only `MenuSuccess` changes, and only while the user is not yet authenticated;
        /// `OnAuthenticateSuccess` unsubscribes this handler.
        /// </summary>
        private async void LayoutManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ILayoutManager.MenuSuccess) && _session.IsAuthenticated == false)
            {
                if (_session.IsMaintenance == false || _session.IsMaintenanceBypass == true)
                {
                    // Shows the login form when the menu loaded and the retry layout when it did
                    // not.
                    LoginForm.IsVisible = _layoutManager.MenuSuccess;
                    MenuFailedLayout.IsVisible = !this._layoutManager.MenuSuccess;

                    // Covers the case where this event arrives before the session has been marked
                    // initialized.
                    if (_session.SessionInitialized == false)
                    {
                        await _session.InitializeSession();
                    }

                    if (App.Current.BioMetricDisplayed == false)
                    {
                        // Set to true before the attempt so that the SecurityCoverState path does
                        // not start a parallel one; `TryShowTouchId` then overwrites the flag with
                        // the real outcome.
                        App.Current.BioMetricDisplayed = true;
                        TryShowTouchId(false);
                    }
                }
            }
        }

        /// <summary>
        /// Works on the main thread: it skips the attempt if the menu has not loaded or a prompt is
        /// already showing, waits 100 ms, and then prompts only when the network is available,
        /// otherwise explaining the offline state.
        /// </summary>
        private void TryShowTouchId(bool force = false)
        {
            Device.BeginInvokeOnMainThread(async () => 
                {
                    if (_layoutManager.MenuSuccess == false || _isShowingTouchId == true)
                    {
                        return;
                    }

                    await Task.Delay(100);

                    var status = _deviceSettings.BioMetricStatus;

                    var networkStatus = DependencyService.Get<IDeviceHelper>().NetworkStatus;
                    if (networkStatus == NetworkStatus.Available)
                    {
                        _isShowingTouchId = true;
                        // The flag ends up true if the prompt was shown or if the status is
                        // neither Setup nor Changed. Example: status Setup and `ShowTouchID`
                        // returns false gives `false || !true = false`, which leaves room for a
                        // later retry.
                        App.Current.BioMetricDisplayed = SignOnPanel.ShowTouchID(false) || !(status == BioMetricStatus.Setup || status == BioMetricStatus.Changed);
                        _isShowingTouchId = false;
                    }
                    else
                    {
                        ShowNetworkOfflineMessage(networkStatus, false);
                    }
                });
        }

        private void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is compared as a literal string; only this one app property
            // triggers a retry, and only while no prompt has been displayed.
            if (e.PropertyName == "SecurityCoverState" && App.Current.BioMetricDisplayed == false)
            {
                if (_session.IsMaintenance == false || _session.IsMaintenanceBypass == true)
                {
                    TryShowTouchId(false);
                }
            }
        }

        /// <summary>
        /// When `loginFailed` is true, each message is prefixed with "Signon Failed. ". Statuses
        /// other than the three listed here, such as Available, show nothing.
        /// </summary>
        private async void ShowNetworkOfflineMessage(NetworkStatus status, bool loginFailed)
        {
            switch(status)
            {
                case NetworkStatus.Airplane:
                    await App.Current.MainPage.DisplayAlert("", (loginFailed ? "Signon Failed. " : "") + "Airplane Mode is detected. Please make sure you are not in airplane mode before trying to login.", "OK");
                    break;
                case NetworkStatus.AirplaneOrOffline:
                    await App.Current.MainPage.DisplayAlert("", (loginFailed ? "Signon Failed. " : "") + "No network is detected. Please make sure you are not in airplane mode or make sure that you have a cellular or wifi connection before trying to login.", "OK");
                    break;
                case NetworkStatus.Offline:
                    await App.Current.MainPage.DisplayAlert("", (loginFailed ? "Signon Failed. " : "") + "No network is detected. Please make sure you have a cellular or wifi connection before trying to login.", "OK");
                    break;
            }
        }

        /// <summary>
        /// Runs on a background thread. Images are requested even when `EnableSignInAds` is false,
        /// and that setting is only checked after the response arrives.
        /// </summary>
        private async void LoadAdImages()
        {
            var loadResponse = await _session.LoadAdImages();
            
            if (!loadResponse.HasError && _session.AdImageList != null && _customerSettings.EnableSignInAds == true)
            {
                var adImageList = _session.AdImageList;
                // The loop index becomes the tap command parameter, which links each image back to
                // its entry in `AdImageList`.
                for (int index = 0; index < adImageList.Length; index++)
                {
                    var data = adImageList[index];
                    if (data.ImageData != null && data.ImageData.Length > 0) 
                    {
                        // Ads with both dimensions positive get AspectFit and a computed height;
                        // all others get AspectFill with only the 500 width request.
                        var fixedHeight = data.Height > 0 && data.Width > 0;

                        // The byte array is captured so that the stream factory can build a fresh
                        // `MemoryStream` each time the image source asks for one.
                        byte[] tempData = data.ImageData;
                        var img = new Image() { Aspect = fixedHeight ? Aspect.AspectFit : Aspect.AspectFill, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(20, 5, 20, 0), WidthRequest = 500 };

                        if (fixedHeight == true)
                        {
                            if (this.Width > 0 && this.Width < 500)
                            {
                                img.WidthRequest = this.Width;
                            }
                            // Keeps the ad's aspect ratio. Example: a 1000×250 ad in a 400-wide
                            // view gives a width of 400 and a height of 250 × 400 / 1000 = 100.
                            img.HeightRequest = (data.Height * img.WidthRequest / data.Width);
                        }
                        
                        img.Source = ImageSource.FromStream(() =>
                        {
                            return new MemoryStream(tempData);
                        });

                        // Only ads with a non-blank click URL become tappable.
                        if (!string.IsNullOrWhiteSpace(data.ClickUrl))
                        {
                            img.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = _adTapCommand,
                                CommandParameter = index,
                                NumberOfTapsRequired = 1
                            });
                        }
                        
                        // The image was built on a background thread, but the layout's `Children`
                        // is modified only on the main thread.
                        Device.BeginInvokeOnMainThread(() => { SignOnFormData.Children.Add(img); });
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the panel's enabled state onto the separate sign-in button.
        /// </summary>
        private void OnAuthenticateButtonEnabled(object sender, AuthenticateButtonEnabledEventArgs e)
        {
            SignInButton.IsEnabled = e.IsEnabled;
        }
        
        /// <summary>
        /// Clears the stored sign-on token, then joins the server messages with CRLF. `message`
        /// starts as null and `null + "A"` yields "A", so messages "A" and "B" give "A\r\nB".
        /// </summary>
        private async void OnAuthenticateFailed(object sender, AuthenticateStatusEventArgs e)
        {
            string message = null;
            App.Current.LastSignOnToken = null;
            if (e.AuthenticateResponse.Messages != null)
            {
                for (int idx = 0; idx < e.AuthenticateResponse.Messages.Count; ++idx)
                {
                    message += (idx > 0 ? "\r\n" : "") + e.AuthenticateResponse.Messages[idx].Message;
                }
            }

            // Reached when there are no messages or the list is empty: a generic failure is shown
            // if the network is up; otherwise only the offline explanation is shown.
            if (message == null)
            {
                var networkStatus = DependencyService.Get<IDeviceHelper>().NetworkStatus;
                if (networkStatus == NetworkStatus.Available)
                {
                    message = "Signon Failed";
                }
                else
                {
                    ShowNetworkOfflineMessage(networkStatus, true);

                    // Return early so we don't try to present two different error messages.
                    return;
                }
            }

            if (message != null)
            {
                await App.Current.MainPage.DisplayAlert("", message, "OK");
            }
        }

        private void OnAuthenticateSuccess(object sender, AuthenticateStatusEventArgs e)
        {
            // The session cookie is set before navigation so that the web content loaded next can
            // use it.
            DependencyService.Get<IDeviceHelper>().SetSessionCookie();

            // Navigate to main content.
            var redirectUrl = e.AuthenticateResponse.RedirectUrl;
            App.Current.LastSignOnToken = _session.SignOnToken;

            // A case-insensitive match on either sign-on tasks path opens SignOnTasks.aspx as a
            // URL-encoded modal through a hybrid ShowModal URI. This branch does not call
            // `OnAuthenticationChanged`.
            if (!string.IsNullOrEmpty(redirectUrl) && (redirectUrl.ToLower().Contains("signontasks.aspx") || redirectUrl.ToLower().Contains("/signontasks/")))
            {
                // Launch signon tasks
                this._session.IsSignOnTask = true;
                var bridgeTask = new BridgeActionTask(BridgeAction.ShowModal, new Uri($"hybrid://ShowModal?url={WebUtility.UrlEncode(_session.BaseUrl + "/SignOnTasks.aspx")}"));
                _layoutManager.HandleBridgeRequest(bridgeTask);
            }
            else
            {
                this._layoutManager.OnAuthenticationChanged(true);

                // Loads the configured native initial view when one is set, and the account index
                // page otherwise.
                if (_customerSettings.InitialViewBridge != BridgeAction.NoAction)
                {
                    _layoutManager.LoadMainContent(_layoutManager.GetNativeOverride(_customerSettings.InitialViewBridge), true);
                }
                else
                {
                    _layoutManager.LoadMainContent($"{_session.BaseUrl}/account/index", null, true);
                }
            }

            ((INotifyPropertyChanged)_layoutManager).PropertyChanged -= LayoutManagerPropertyChanged;

            // The diagnostics task is not awaited, so this catch sees only exceptions thrown
            // before `SendAsync` returns, such as from `GetDiagnosticData`.
            try
            {
                _diagnosticsService.SendAsync(_deviceHelper.GetDiagnosticData());
            }
            catch(Exception ex)
            {
                AppCenterHelper.TrackError(ex);
            }
        }

        private void OnAdClickCommand(int index)
        {
            var url = _session.AdImageList[index].ClickUrl;

            // Any URL not starting with "http" (which also covers "https") is treated as relative.
            // Example: "/promo" becomes `BaseUrl + "/promo"`.
            if (!url.ToLower().StartsWith("http"))
            {
                url = _session.BaseUrl + url;
            }

            var urlHandled = Bridge.IsUrlHandled(url);

            // URLs the bridge does not recognize, or maps to ViewToHandle or NoAction, open
            // outside the app; all others open in a modal.
            if (urlHandled == null || urlHandled.Action == BridgeAction.ViewToHandle || urlHandled.Action == BridgeAction.NoAction)
            {
                Device.OpenUri(new Uri(url));
            }
            else
            {
                var bridgeTask = new BridgeActionTask(BridgeAction.ShowModal, new Uri($"hybrid://ShowModal?url={WebUtility.UrlEncode(url)}"));
                _layoutManager.HandleBridgeRequest(bridgeTask);
            }
        }

        void OnToggleMenu(object sender, EventArgs args)
        {
            // Opening the menu, enrollment, password reset or the user list turns off the
            // automatic biometric prompt so it does not cover that screen.
            this.SignOnPanel.AutoShowTouchID = false;
            this._layoutManager.ToggleMenu();
        }

        void OnCustomerService(object sender, EventArgs args)
        {
            // Opens the contacts document in a modal overlay.
            this._layoutManager.LoadContentPanel(this._session.BaseUrl + "/docs/viewdocument/?name=BelberiaMobileContacts", ViewTarget.Modal, AnimationType.Overlay);
        }

        void OnLocation(object sender, EventArgs args)
        {
            try
            {
                // A leading "~/" in the configured URL is expanded to the session base URL. A null
                // setting makes `new Uri(null)` throw, and the catch below then shows the browser
                // message.
                Device.OpenUri(new Uri(_customerSettings.SignInLocationsUrl?.Replace("~/", $"{_session.BaseUrl}/")));
            }
            catch
            {
                var message = "The app was unable to open your selection. Please ensure that you have a browser installed and enabled on your device.";
                App.Current.MainPage.DisplayAlert("", message, "OK");
            }
        }

        void OnEnroll(object sender, EventArgs args)
        {
            this.SignOnPanel.AutoShowTouchID = false;
            this._layoutManager.LoadContentPanel(_session.BaseUrl + "/enrollments/enroll", ViewTarget.Modal, AnimationType.Overlay);
        }

        void OnResetPassword(object sender, EventArgs args)
        {
            this.SignOnPanel.AutoShowTouchID = false;
            this._layoutManager.LoadContentPanel(_session.BaseUrl + "/passwordreset/reset", ViewTarget.Modal, AnimationType.Overlay);
        }

        void OnShowSavedUserList(object sender, EventArgs e)
        {
            this.SignOnPanel.AutoShowTouchID = false;

            if (userList == null)
            {
                // The overlay is sized to this view's height and the main layout's width, and is
                // added with proportional bounds (0, 0, 1, 1) so it covers the whole layout.
                userList = new SignOnUserListView(this) 
                {   
                    IsVisible = false, 
                    Opacity = 0, 
                    VerticalOptions = LayoutOptions.Start, 
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, Device.Idiom == TargetIdiom.Phone ? 0 : Device.OnPlatform<int>(45, 25, 25), 0, 0),
                    HeightRequest = this.Height,
                    WidthRequest = this.layoutMain.WidthRequest
                };

                userList.SavedUsers = _savedUserList;
                this.Children.Add(userList, new Rectangle(0,0,1,1), AbsoluteLayoutFlags.All);
            }

            // On phones the list slides in from the right edge over 300 ms; on other idioms it
            // fades in over 300 ms.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                userList.TranslationX = this.Width;
                userList.Opacity = 1;
                userList.IsVisible = true;
                userList.TranslateTo(0, 0, 300, null);
            }
            else
            {
                userList.IsVisible = true;
                userList.FadeTo(1, 300, null);
            }
        }

        private void OnShowModalMaintenance()
        {
            // Turns off the automatic biometric prompt, hides the login form and shows a new
            // maintenance overlay in its place.
            this.SignOnPanel.AutoShowTouchID = false;
            this.LoginForm.IsVisible = false;
            this.ModalMaintenance.Content = new MaintenanceOverlayView();
            this.ModalMaintenance.IsVisible = true;
        }

        public async void OnSavedUserClick(int index)
        {
            // A negative index clears the selected user so the panel shows an empty sign-in form.
            if (index < 0) // This is the "new user" index
            {
                this.SignOnPanel.SavedUser = null;
            }
            else
            {
                var savedUser = _deviceSettings.GetSavedUser(_savedUserList[index]);

                // Unlike the constructor path, this removes the stored biometric synchronously
                // before the alert is shown.
                if (_deviceSettings.BioMetricStatus == BioMetricStatus.Changed && savedUser.UsingBioMetric == true)
                {
                    _deviceSettings.RemoveBioMetric();
                    savedUser.UsingBioMetric = false;
                    await App.Current.MainPage.DisplayAlert("", _deviceSettings.BiometricLabel + " status has changed due to the addition or removal of finger prints to the device. For security reasons " + _deviceSettings.BiometricLabel + " will need to be re-enabled.", "OK");
                }
                
                this.SignOnPanel.SavedUser = savedUser;

                var networkStatus = DependencyService.Get<IDeviceHelper>().NetworkStatus;

                // The biometric prompt is started only for a user who signs in with biometrics
                // while the network is available, after a 300 ms delay.
                if (this.SignOnPanel.SavedUser.UsingBioMetric && networkStatus == NetworkStatus.Available)
                {
                    Device.BeginInvokeOnMainThread(async () => 
                    {
                        await Task.Delay(300);

                        TryShowTouchId(true);
                    });
                }
            }
        }

        /// <summary>
        /// Forwards the button press to the panel, which performs the actual sign-in.
        /// </summary>
        public void OnSignInUser(object sender, EventArgs e)
        {
            SignOnPanel.SignUserIn(sender, e);
        }
    }
}
