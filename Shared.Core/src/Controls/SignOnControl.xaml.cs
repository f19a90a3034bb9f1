/*
 * Runs a sign-on panel that takes a user name and password, or shows a biometric prompt for a
 * saved user, then either signs on or only validates credentials through the session and raises
 * success or failure events. The private flags are shared state: every property setter and handler
 * changes them and then calls UpdateUIControls, which recomputes which sections are visible. The
 * constructor reads customer settings, and assigning DeviceSettings can further narrow biometric
 * availability based on device status. The biometric path runs ShowTouchID, then OnTouchID, then
 * the fingerprint dialog, then SignUserIn with the returned token. SignUserIn may show a terms
 * dialog and enable biometrics before it stores the saved user on the device.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Autofac;

using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Themes.Font;
using Shared.Core.Themes.Helper;
using Shared.Core.Views;

namespace Shared.Core.Controls
{
    public partial class SignOnControl : StackLayout
    {
        /// <summary>
        /// Null means the full user name and password login; non-null puts the panel in saved-user
        /// mode, which hides the remember-me section and allows the biometric section.
        /// </summary>
        private SavedUserRecord _savedUser = null;
        /// <summary>
        /// Passed to Session.SignOn; it also controls whether a new SavedUserRecord is built after
        /// a successful sign-on.
        /// </summary>
        private Boolean _rememberUser = false;
        /// <summary>
        /// Toggled by the enable-biometric checkbox and exposed as AuthenticateForBioMetric;
        /// SignUserIn resets it from the terms dialog result.
        /// </summary>
        private Boolean _rememberBioMetric = false;
        /// <summary>
        /// The _enable flags come from customer settings and device status, and the _disable flags
        /// come from the hosting code; a feature is effective only when its enable flag is true and
        /// its disable flag is false.
        /// </summary>
        private Boolean _enableSavedUser = false;
        private Boolean _enableBioMetric = false;
        private Boolean _disableSaveUser = false;
        private Boolean _disableBioMetric = false;
        private Boolean _disableAuthenticateBioMetric = false;
        /// <summary>
        /// Cleared when the password field gets focus, so a later unforced ShowTouchID call no
        /// longer pops the prompt.
        /// </summary>
        private Boolean _AutoShowTouchID = true;
        private IDeviceSettings _deviceSettings;
        private string _BioMetricName = "TOUCH ID";
        private string _BioMetricIcon = "&#xe92f;";
        /// <summary>
        /// Set only by the DeviceSettings setter and never reset here; while true, the
        /// enable-biometric section stays hidden.
        /// </summary>
        private Boolean _hasUserWithBioMetric = false;
        private Boolean _AuthenticateOnly = false;
        private readonly ICustomerSettings _customerSettings;

        public bool DisableUserNameEntry
        {
            // Inverse of the section's visibility, so setting true hides the user name entry.
            get { return !UserNameSection.IsVisible; }
            set { UserNameSection.IsVisible = !value; }
        }

        public Boolean DisableAuthenticateBioMetric
        {
            get { return _disableAuthenticateBioMetric; }
            set
            {
                _disableAuthenticateBioMetric = value;
                // Passes false so the user name text is left as typed; only visibility and labels
                // are refreshed.
                UpdateUIControls(false);
            }
        }

        public Boolean DisableBioMetric
        {
            get { return _disableBioMetric; }
            set
            {
                _disableBioMetric = value;
                UpdateUIControls(false);
            }
        }

        public Boolean DisableSaveUser
        {
            get { return _disableSaveUser; }
            set
            {
                _disableSaveUser = value;
                UpdateUIControls(false);
            }
        }

        public Boolean ShowUserListIcon
        {
            get { return buttonSignOnList.IsVisible; }
            set { buttonSignOnList.IsVisible = value; }
        }

        public Boolean AutoShowTouchID
        {
            get { return _AutoShowTouchID; }
            set { _AutoShowTouchID = value; }
        }
        public Boolean AuthenticateForBioMetric
        {
            get { return _rememberBioMetric; }
            set { _rememberBioMetric = value; }
        }

        public Boolean AuthenticateOnly
        {
            get { return _AuthenticateOnly; }
            set { _AuthenticateOnly = value; }
        }

        public Boolean SaveUserEnabled
        {
            // For example, EnableSavedUser true with DisableSaveUser false gives true, and any
            // disable makes it false.
            get { return (!DisableSaveUser && _enableSavedUser); }
        }

        protected Boolean BioMetricEnabled
        {
            get { return (!DisableBioMetric && _enableBioMetric); }
        }

        public ISession Session { get; set; }

        public SavedUserRecord SavedUser
        {
            get { return _savedUser; }
            set
            {
                // False only when both the old and new value are null, so switching from null to
                // null keeps the typed user name while any other change rewrites it.
                Boolean savedUserChanged = (_savedUser != null || value != null);
                _savedUser = value;
                // The password is cleared on every assignment, even when the same record is set
                // again.
                PasswordEntry.Text = string.Empty;
                UpdateUIControls(savedUserChanged);
            }
        }

        public IDeviceSettings DeviceSettings
        {
            get { return _deviceSettings; }
            set
            {
                _deviceSettings = value;
                if (_deviceSettings != null)
                {
                    BioMetricStatus status = _deviceSettings.BioMetricStatus;
                    // This can only narrow availability: if the constructor left it false it stays
                    // false, and a Disabled, Locked or NotSupported status turns it off.
                    _enableBioMetric = (_enableBioMetric
                                        && status != BioMetricStatus.Disabled
                                        && status != BioMetricStatus.Locked
                                        && status != BioMetricStatus.NotSupported);
                    _BioMetricName = _deviceSettings.BiometricLabel.ToUpper();
                    _BioMetricIcon = _deviceSettings.BioMetricIcon;
                    if (_enableBioMetric)
                    {
                        // The scan stops at the first stored user flagged as using biometrics;
                        // users whose record comes back null are skipped.
                        System.Collections.Generic.List<String> users = _deviceSettings.GetSavedUserList();
                        for (Int32 i = 0; i < users.Count; i++)
                        {
                            SavedUserRecord rec = _deviceSettings.GetSavedUser(users[i]);
                            if ((rec != null) && (rec.UsingBioMetric))
                            {
                                _hasUserWithBioMetric = true;
                                break;
                            }
                        }
                    }
                }
                // Runs even when null is assigned, so the labels and sections always reflect the
                // current flags.
                UpdateUIControls(false);
            }
        }

        public event AuthenticateStatusEventHandler AuthenticateSuccess;
        public event AuthenticateStatusEventHandler AuthenticateFailed;
        public event AuthenticateButtonEnabledEventHandler AuthenticateButtonEnabled;
        public event EventHandler UserListIconClicked;

        public SignOnControl()
        {
            this.InitializeComponent();
            // Saved users come from the resolved settings, but the biometric flag is read from
            // App.Current.CustomerSettings, and biometrics also require saved users to be enabled.
            _customerSettings = AppContainer.Container.Resolve<ICustomerSettings>();
            _enableSavedUser = _customerSettings.EnableSavedUser;
            _enableBioMetric = (_enableSavedUser && App.Current.CustomerSettings.EnableBioMetricLogin);
            // The saved-user list icon is shown only when saved users are enabled.
            this.ShowUserListIcon = _enableSavedUser;
            UpdateUIControls(false);
        }

        /// <summary>
        /// Returns false without prompting when the security cover is up, the app is paused, or the
        /// call is unforced and auto-show is off (&amp;&amp; binds tighter than ||); otherwise it
        /// returns true even if OnTouchID then exits early.
        /// </summary>
        public Boolean ShowTouchID(Boolean forceDisplay)
        {
            if (SecurityCoverState.Covered == App.Current.SecurityCoverState
                 || App.Current.isPaused
                 || !forceDisplay && !_AutoShowTouchID)
                return false;
            OnTouchID(null, null);
            return true;
        }

        /// <summary>
        /// Being async void, it returns to ShowTouchID at its first await, so the caller does not
        /// wait for the dialog or the sign-on.
        /// </summary>
        private async void OnTouchID(object sender, EventArgs args)
        {
            // Only a saved user flagged for biometrics can be prompted; in every other case
            // nothing happens.
            if (null == _savedUser || !_savedUser.UsingBioMetric) return;
            if (_deviceSettings == null)
            {
                // This assigns the field directly, bypassing the DeviceSettings setter, so the
                // labels and _enableBioMetric are not recomputed here.
                _deviceSettings = AppContainer.Container.Resolve<IDeviceSettings>();
            }
            BioMetricStatus status = _deviceSettings.BioMetricStatus;
            // For Changed, NotSupported or NotSetup, stored biometric data is removed and the
            // section is hidden before the alert; other statuses go on to the dialog.
            if (status == BioMetricStatus.Changed
                 || status == BioMetricStatus.NotSupported
                 || status == BioMetricStatus.NotSetup)
            {
                _deviceSettings.RemoveBioMetric();
                _enableBioMetric = false;
                UpdateUIControls(false);
                await App.Current.MainPage.DisplayAlert("",
                                    _deviceSettings.BiometricLabel + " status has changed due to the "
                                    + "addition or removal of finger prints to the device. For security "
                                    + "reasons " + _deviceSettings.BiometricLabel + " will need to be re-enabled.", "OK");
                return;
            }

            TouchIDDialogView popup = new TouchIDDialogView();
            string promptMessage = "Sign in as " + SavedUser.Name;

            // The layout manager is cast to AbsoluteLayout to host the popup overlay.
            FingerprintResult fingerprintResult = await popup.ShowBioMetricDialog(promptMessage, _deviceSettings, (AbsoluteLayout)App.Current.LayoutManager);
            // On success the dialog's token goes to SignUserIn, which still reads the user name
            // and password fields alongside it.
            if (fingerprintResult.AuthenticateResult == AuthenticationResult.Success)
            {
                this.SignUserIn(fingerprintResult.Token);
            }
            else if (fingerprintResult.AuthenticateResult == AuthenticationResult.Failed
                    || fingerprintResult.AuthenticateResult == AuthenticationResult.FailedExcess)
			{
				// Failed and FailedExcess both lock biometrics until a later password sign-on
				// clears the lock in SignUserIn; any other result leaves the state unchanged.
				_deviceSettings.IsBioMetricLocked = true;
				await App.Current.MainPage.DisplayAlert("",
									_deviceSettings.BiometricLabel + " has been temporarily disabled due to too many "
									+ "failures to capture the finger print.  You will need to login with your password "
									+ "to restore " + _deviceSettings.BiometricLabel + " usage.", "OK");
				_enableBioMetric = false;
				UpdateUIControls(false);
			}
		}

		/// <summary>
		/// Turning biometrics on also turns remember-user on, but only when there is no saved user
		/// yet; turning it off leaves remember-user as it was.
		/// </summary>
		private void OnChangeTouchID(object sender, EventArgs args)
        {
            _rememberBioMetric = !_rememberBioMetric;
            if (_rememberBioMetric)
            {
                // For example, with no saved user, checking biometrics sets both flags; with a
                // saved user, _rememberUser becomes false.
                _rememberUser = (_savedUser == null);
            }
            UpdateUIControls(false);
        }

        private void OnChangeRememberLogin(object sender, EventArgs args)
        {
            _rememberUser = !_rememberUser;
            // Unchecking remember-user also clears the biometric choice, since enabling biometrics
            // needs a saved user record.
            if (!_rememberUser && _rememberBioMetric)
            {
                _rememberBioMetric = false;
            }
            UpdateUIControls(false);
        }

        private void OnUserNameFocus(object sender, EventArgs e)
        {
            // Focusing the name while a saved user is shown drops back to the full login, clears
            // the name, and passes true so the fields are refreshed.
            if (_savedUser == null) return;
            // just switch to the full login process
            _savedUser = null;
            UserNameEntry.Text = "";
            _rememberBioMetric = false;
            UpdateUIControls(true);
        }

        private void OnPasswordFocus(object sender, EventArgs e)
        {
            // Once the user starts on the password, automatic biometric prompts are suppressed for
            // this control.
            _AutoShowTouchID = false;
        }

        private void Password_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = (Entry)sender;

            if (AuthenticateButtonEnabled != null)
            {
                // Reports enabled only for three or more characters: "ab" gives false and "abc"
                // gives true.
                AuthenticateButtonEnabled(sender, new AuthenticateButtonEnabledEventArgs(entry.Text.Length > 2));
            }
        }

        /// <summary>
        /// An event-handler overload for the password path; the null token means no biometric token
        /// is sent.
        /// </summary>
        public void SignUserIn(object sender, EventArgs args)
        {
            SignUserIn((byte[])null);
        }

        /// <summary>
        /// Runs one authentication attempt, persists any saved user or biometric choice, and ends
        /// by raising exactly one of AuthenticateSuccess or AuthenticateFailed.
        /// </summary>
        public async void SignUserIn(byte[] passwordToken)
        {
            Boolean success = false;
            MobileResponse enableBiometricResponse = null;
            MobileResponse signonResponse = null;
            FingerprintResult termsResult = null;

            try
            {
                if (Session == null)
                {
                    this.Session = App.Current.Session;
                }
                // The authenticate button is disabled before the first await so it can't be
                // pressed again while this call is running.
                AuthenticateButtonEnabled?.Invoke(this, new AuthenticateButtonEnabledEventArgs(false));
                App.Current.LayoutManager.ShowSpinner(null, false, 15);
                string userName = UserNameEntry.Text;
                string password = PasswordEntry.Text;

                // Authenticate-only mode validates credentials and does not send the biometric
                // token or the remember-user flag.
                if (_AuthenticateOnly)
                {
                    signonResponse = await Session.ValidateCredentials(
                                            userName,
                                            _savedUser?.Token,
                                            password,
                                            _rememberBioMetric);
                }
                else
                {
                    signonResponse = await Session.SignOn(
                                            userName,
                                            _savedUser?.Token,
                                            password,
                                            passwordToken,
                                            _rememberUser,
                                            _rememberBioMetric);
                }

                // A null response would throw here and be caught below, which turns it into a
                // failure.
                success = !signonResponse.HasError;
                Boolean saveUser = false;

                if (success)
                {
                    // if the saved user entry checks failed, confirm the user password
                    // and then, re-enable the bio metric data for the user.
                    if (_savedUser != null
                         && _savedUser.UsingBioMetric
                         && _deviceSettings.IsBioMetricLocked && password != null)
                    {
                        _deviceSettings.IsBioMetricLocked = false;
                    }

                    if (_rememberUser || _rememberBioMetric)
                    {
                        // An existing record is kept; a new one takes its name and token from the
                        // session and is stored only if the session returned a token.
                        if (_savedUser == null)
                        {
                            _savedUser = new SavedUserRecord
                            {
                                Name = this.Session.LastSavedUserName,
                                Token = this.Session.LastUserToken,
                                Service = this.Session.Service
                            };
                            saveUser = (this.Session.LastUserToken != null);
                        }
                    }

                    // From here on _savedUser is non-null, since _rememberBioMetric triggered the
                    // block above, so its Token can be read below.
                    if (_rememberBioMetric)
                    {
                        if (!this.Session.HasContinueToken)
                        {
                            // Without a continue token, biometrics can't be enabled;
                            // authenticate-only callers treat that as a failure, while a normal
                            // sign-on still succeeds.
                            if (_AuthenticateOnly)
                                success = false;
                        }
                        else
                        {
                            // we need to display the popup for the secure area
                            App.Current.LayoutManager.HideSpinner();
                            TouchIDSetupTermsView termsPopUp = new TouchIDSetupTermsView();
                            termsResult = await termsPopUp.ShowTermsDialog((AbsoluteLayout)App.Current.LayoutManager, _deviceSettings);

                            // The user's answer to the terms replaces the earlier checkbox choice,
                            // and the checkbox icon is updated to match.
                            _rememberBioMetric = (termsResult.AuthenticateResult == AuthenticationResult.Success);
                            RememberTouchID.Text = GetCheckedIcon(_rememberBioMetric);
                            App.Current.LayoutManager.ShowSpinner(null, false, 15);

                            if (_rememberBioMetric)
                            {
                                enableBiometricResponse = await Session.EnableBiometric(_savedUser.Token, termsResult.Data);

                                if (!enableBiometricResponse.HasError)
                                {
                                    // Always true inside this branch, because HasError was just
                                    // checked to be false.
                                    _savedUser.UsingBioMetric = !enableBiometricResponse.HasError;
                                    saveUser = true;
                                }
                                else
                                {
                                    // When enabling fails, only authenticate-only mode turns it
                                    // into a failure, with a synthetic Failed terms result; a
                                    // normal sign-on still succeeds without biometrics.
                                    if (_AuthenticateOnly)
                                    {
                                        success = false;
                                        termsResult = new FingerprintResult(AuthenticationResult.Failed, null, null);
                                    }
                                }
                            }
                            else
                            {
                                // Declined terms produce a response with no error but with
                                // ErrorType FunctionFailed, which authenticate-only callers
                                // receive as the sign-on response.
                                enableBiometricResponse = new MobileResponse
                                {
                                    HasError = false,
                                    ErrorType = ResponseErrorType.FunctionFailed
                                };
                                if (_AuthenticateOnly)
                                {
                                    success = false;
                                }
                            }
                            App.Current.LayoutManager.HideSpinner();
                            if (_AuthenticateOnly) //The return status needs to indicate whether biometric was enabled or not.
                            {
                                // In authenticate-only mode the biometric response replaces the
                                // credential response in the event arguments.
                                signonResponse = enableBiometricResponse;
                            }
                        }
                    }
                    // Without device settings nothing is persisted; otherwise the record is stored
                    // only when saveUser is true, but LastUser is always updated.
                    if (this._deviceSettings != null)
                    {
                        if (null != _savedUser)
                        {
                            if (saveUser) this._deviceSettings.StoreSavedUser(_savedUser);
                            this._deviceSettings.LastUser = _savedUser.Name;
                        }
                        else
                        {
                            this._deviceSettings.LastUser = null;
                        }
                    }
                    if (_savedUser != null)
                    {
                        App.Current.Session.LastSavedUserName = _savedUser.Name;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception counts as a failure; signonResponse may still be null in the
                // failure event arguments.
                success = false;
            }
            finally
            {
                // Runs on every path, including after exceptions, so the spinner never stays up
                // once the call ends.
                App.Current.LayoutManager.HideSpinner();
            }

            if (!success)
            {
                // On failure the password is cleared, and the event carries the terms result so
                // the handler can tell a biometric failure apart.
                this.PasswordEntry.Text = string.Empty;
                if (this.AuthenticateFailed != null)
                {
                    this.AuthenticateFailed(this, new AuthenticateStatusEventArgs(signonResponse, termsResult));
                }
            }
            else
            {
                if (this.AuthenticateSuccess != null)
                {
                    this.AuthenticateSuccess(this, new AuthenticateStatusEventArgs(signonResponse));
                }
            }
        }

        private void OnShowSavedUserList(object sender, EventArgs e)
        {
            if (this.UserListIconClicked != null)
            {
                this.UserListIconClicked(sender, e);
            }
        }

        /// <summary>
        /// Recomputes section visibility from the flags; true also copies the saved user's name
        /// into the name field, or clears it when there is no saved user.
        /// </summary>
        private void UpdateUIControls(Boolean setSavedUser)
        {
            if (setSavedUser)
            {
                this.UserNameEntry.Text = (_savedUser != null) ? _savedUser.Name : "";
            }
            // The biometric sign-in section shows only for a saved biometric user when biometrics
            // are effective and biometric sign-in isn't disabled.
            this.TouchIDSection.IsVisible = (_savedUser != null && !_disableAuthenticateBioMetric && BioMetricEnabled) ? _savedUser.UsingBioMetric : false;
            // Remember-me is offered only while no saved user is selected.
            this.RememberMeSection.IsVisible = (SaveUserEnabled && (_savedUser == null));
            // Must run after the line that sets TouchIDSection, since it reads that visibility;
            // for example, with biometrics enabled and no saved user, it shows unless some stored
            // user already uses biometrics.
            this.EnableTouchIDSection.IsVisible = (( BioMetricEnabled && !this.TouchIDSection.IsVisible ) && !_hasUserWithBioMetric);

            if (lblBioMetricName1 != null) lblBioMetricName1.Text = _BioMetricName;
            if (lblBioMetricName2 != null) lblBioMetricName2.Text = _BioMetricName;
            if (lblBioMetricIcon != null) lblBioMetricIcon.Text = _BioMetricIcon;
            // Accessibility names and hints are built from the user name placeholder, and the hint
            // reflects the current checked state.
            if (RememberMeSection.IsVisible)
            {
                RememberLogin.Text = GetCheckedIcon(_rememberUser);
                AutomationProperties.SetIsInAccessibleTree(RememberLogin, true);
                AutomationProperties.SetName(RememberLogin, "Remember " + UserNameEntry.Placeholder);
                AutomationProperties.SetHelpText(RememberLogin, _rememberUser ? "Selected" : "Select to remember " + UserNameEntry.Placeholder);
            }
            // The enable-biometric checkbox reuses the biometric label shown above for its
            // accessible name and hint.
            if (EnableTouchIDSection.IsVisible)
            {
                RememberTouchID.Text = GetCheckedIcon(_rememberBioMetric);
                AutomationProperties.SetIsInAccessibleTree(RememberTouchID, true);
                AutomationProperties.SetName(RememberTouchID, "Enable " + lblBioMetricName1.Text);
                AutomationProperties.SetHelpText(RememberTouchID, _rememberBioMetric ? "Enabled" : "Select to enable " + lblBioMetricName1.Text);
            }
        }

        /// <summary>
        /// Maps the boolean to the icon font glyph used as the checkbox text.
        /// </summary>
        private string GetCheckedIcon(Boolean isChecked)
        {
            if (isChecked)
                return IconFont.Checked;
            else
                return IconFont.Unchecked;
        }
    }
}
