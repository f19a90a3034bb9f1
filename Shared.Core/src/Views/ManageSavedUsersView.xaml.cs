/*
 * Shows the device's saved users as rows in a modal panel and lets each row remove its user or
 * turn biometric login on or off. The constructor loads every saved record, works out whether
 * biometric can be added, subscribes to the embedded authentication control's events and builds
 * the rows. RequestChangeBioMetric hands back a task tied to the shared _AuthenticateComplete
 * field. That task is completed either right after the remove dialog, or later by the
 * authentication success and cancel handlers. Remove asks the session to drop the user first and
 * only then updates the rows, the stored list and the count.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Shared.Core.Controls;
using Xamarin.Forms;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Services;

namespace Shared.Core.Views
{
    public partial class ManageSavedUsersView : AbsoluteLayout
    {
        private Color _textColor;
        private List<SavedUserRecord> _userList;
        private IDeviceSettings _deviceSettings;
        bool isEvenRow;
        /// <summary>
        /// Number of user rows currently shown; Remove decrements it and shows the empty message
        /// when it drops below one.
        /// </summary>
        private int _UserCount;
        private Dictionary<string, bool> _RemovedUsers;
        private ISession _session;
        /// <summary>
        /// Shared by RequestChangeBioMetric and the authentication handlers; each request replaces
        /// it, so the handlers complete only the latest request.
        /// </summary>
        TaskCompletionSource<bool> _AuthenticateComplete;
        private bool _BioMetricEnabled;


        public ManageSavedUsersView()
        {
            this.InitializeComponent();
            this.WidthRequest = App.GetModalWidth();
            _RemovedUsers = new Dictionary<string, bool>();

            _deviceSettings = AppContainer.Container.Resolve<IDeviceSettings>();
            _userList = new List<SavedUserRecord>();
            var users = _deviceSettings.GetSavedUserList();
            var hasBioMetricUsers = false;

            // Each saved name is resolved to its record; hasBioMetricUsers becomes true once any
            // record uses biometric.
            for (int i = 0; i < users.Count; i++)
            {
                var record = _deviceSettings.GetSavedUser(users[i]);
                hasBioMetricUsers = hasBioMetricUsers || record.UsingBioMetric;
                _userList.Add(record);
            }
            _textColor = (Color)App.GetResourceValue("NeutralColor");
            var bioState = _deviceSettings.BioMetricStatus;
            // Requires the customer setting plus a device status other than Disabled or
            // NotSupported, so a Changed status still counts as enabled here.
            _BioMetricEnabled = App.Current.CustomerSettings.EnableBioMetricLogin && (bioState != BioMetricStatus.Disabled && bioState != BioMetricStatus.NotSupported);
            // A null LastSavedUserName means no user is signed in.
            if (App.Current.Session.LastSavedUserName == null)
            {
                _BioMetricEnabled = _BioMetricEnabled && !hasBioMetricUsers; //Allow to add bio metric only if there are no existing users with bio metric, except if a user is signed in.
            }
            else
            {
                var user = _deviceSettings.GetSavedUser(App.Current.Session.LastSavedUserName);
                // Blocks adding biometric when the signed-in user has no saved record, or uses no
                // biometric while another user does.
                if (user == null || (!user.UsingBioMetric && hasBioMetricUsers))
                {
                    _BioMetricEnabled = false; //Prevent adding bio-metric to a non-bio-metric user with at least one other bio-metric user setup.
                }
                else if (bioState == BioMetricStatus.Changed) //A finger print change has occurred since last sign-in.
                {
                    // Clears biometric data and tells the user to re-enable it; _BioMetricEnabled
                    // keeps the value computed above.
                    _deviceSettings.RemoveBioMetric();
                    App.Current.MainPage.DisplayAlert("", _deviceSettings.BiometricLabel + " status has changed due to the addition or removal of finger prints to the device. For security reasons " + _deviceSettings.BiometricLabel + " will need to be re-enabled.", "OK");
                }
            }
            AuthenticateUser.AuthenticateButtonEnabled += AuthenticateUser_AuthenticateButtonEnabled;
            AuthenticateUser.AuthenticateSuccess += AuthenticateUser_AuthenticateSuccess;
            AuthenticateUser.AuthenticateFailed += AuthenticateUser_AuthenticateFailed;

            this.labelBiometric.Text = _deviceSettings.BiometricLabel;
            this.BuildUserList();
            // Example: customer setting on, one biometric user, nobody signed in gives
            // _BioMetricEnabled false, so the note is shown.
            this.lblEditDisabled.IsVisible = !_BioMetricEnabled && hasBioMetricUsers;
            this.lblEditDisabled.Text = "Note: Only existing " + _deviceSettings.BiometricLabel +" users can turn on " + _deviceSettings.BiometricLabel + " for additional users.";
        }

        void AuthenticateUser_AuthenticateFailed(object sender, AuthenticateStatusEventArgs e)
        {
            // A canceled fingerprint prompt is handled like the Cancel button, which hides the
            // panel and completes the task with false. Any other failure only alerts and leaves
            // the task pending, so the user can try again.
            if (e.FingerPrintResult != null && e.FingerPrintResult.AuthenticateResult == AuthenticationResult.Canceled)
            {
                this.CancelAuthenticate(sender, EventArgs.Empty);
                return;
            }
            App.Current.MainPage.DisplayAlert("", "Authentication Failed.", "OK");
        }

        /// <summary>
        /// Hides the authentication panel and completes the pending request with true.
        /// </summary>
        void AuthenticateUser_AuthenticateSuccess(object sender, AuthenticateStatusEventArgs e)
        {
            AuthenticateUser.IsVisible = false;
            AuthenticateButtonSection.IsVisible = false;
            if (_AuthenticateComplete != null)
            {
                _AuthenticateComplete.TrySetResult(true);
            }
        }

        void AuthenticateUser_AuthenticateButtonEnabled(object sender, AuthenticateButtonEnabledEventArgs e)
        {
            AuthenticateButton.IsEnabled = e.IsEnabled;
        }

        public bool BioMetricEnabled
        {
            get
            {
                return _BioMetricEnabled;
            }
        }

        public IDeviceSettings DeviceSettings
        {
            get
            {
                return _deviceSettings;
            }
        }

        private void BuildUserList()
        {

            // A null or empty list shows the message instead, and _UserCount stays at zero.
            if (_userList != null && _userList.Count > 0)
            {
                for (int i = 0; i < _userList.Count; i++)
                {
                    var row = new ManageSavedUserRowView(_userList[i], this);
                    row.BackgroundColor = Color.Transparent;

                    this.rptUserList.Children.Add(row);
                    isEvenRow = !isEvenRow;
                }
                _UserCount = _userList.Count;
            }
            else
            {
                ShowEmptyRow();
            }


        }

        private void ShowEmptyRow()
        {
            var message = "There are no saved users.";
            // The extra hint appears only when biometric could be added.
            if (_BioMetricEnabled)
            {
                message += " To add " + _deviceSettings.BiometricLabel + " to your login, you must choose to remember your User ID when logging in.";
            }
            var children = this.rptUserList.Children;
            var empty = new Label() { Margin = new Thickness(20, 5, 20, 0), TextColor = _textColor, Text = message, HorizontalOptions = LayoutOptions.Center, FontSize = 18 };
            children.Add(empty);
        }

        public void CloseModel(object sender, EventArgs args)
        {
            // Closes only when the direct parent is a ContentPanel; otherwise the call does
            // nothing.
            var container = this.Parent as ContentPanel;
            if (container != null)
            {
                container.Close();
            }
        }

        /// <summary>
        /// Being async void, callers cannot await the outcome. On a response with HasError the row
        /// and the stored user stay as they were and no message is shown.
        /// </summary>
        public async void Remove(ManageSavedUserRowView row)
        {

            App.Current.LayoutManager.ShowSpinner();
            var response = await App.Current.Session.RemoveSavedUser(row.SavedUser.Token);
            App.Current.LayoutManager.HideSpinner();
            if (!response.HasError)
            {
                this.rptUserList.Children.Remove(row);
                _deviceSettings.RemoveSavedUser(row.SavedUser.Name);
                // Once the last row goes, the count reaches zero and the empty message replaces
                // the list.
                _UserCount--;
                if (_UserCount < 1)
                {
                    this.ShowEmptyRow();
                }
                App.Current.LayoutManager.MenuUpdateSwapUser(true);
            }
        }

        /// <summary>
        /// Persists the row's record as it currently stands.
        /// </summary>
        public void SaveUserRecord(ManageSavedUserRowView row)
        {
            _deviceSettings.StoreSavedUser(row.SavedUser);

        }



        /// <summary>
        /// Returns at once, because the dialog or authentication work is queued to the main thread.
        /// For disable, Cancel yields false and Remove yields true unless the server response has
        /// an error. For enable, the task completes only when an authentication handler or
        /// CancelAuthenticate fires.
        /// </summary>
        public Task<bool> RequestChangeBioMetric(ManageSavedUserRowView row, bool enable)
        {
            var result = false;

            _AuthenticateComplete = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (!enable)
                {
                    result = await App.Current.MainPage.DisplayAlert("Remove " + _deviceSettings.BiometricLabel + " Login", "Click Remove to turn off " + _deviceSettings.BiometricLabel + " Login for this user.", "Remove", "Cancel");
                    if (result)
                    {
                        App.Current.LayoutManager.ShowSpinner();
                        var response = await App.Current.Session.RemoveBiometric(row.SavedUser.Token);
                        App.Current.LayoutManager.HideSpinner();
                        result = !response.HasError;
                    }
                    _AuthenticateComplete.TrySetResult(result);

                }
                else
                {

                    // A new Session is built from container services for this authentication,
                    // rather than reusing App.Current.Session.
                    _session = new Session(AppContainer.Container.Resolve<IDeviceHelper>(), AppContainer.Container.Resolve<IDeviceSettings>(), AppContainer.Container.Resolve<ICustomerSettings>());
                    AuthenticateUser.Session = _session;
                    // Puts the control into authenticate-only biometric mode for the row's saved
                    // user, then shows it with its button section.
                    AuthenticateUser.AuthenticateForBioMetric = true;
                    AuthenticateUser.AuthenticateOnly = true;
                    AuthenticateUser.SavedUser = row.SavedUser;
                    AuthenticateUser.DeviceSettings = _deviceSettings;
                    AuthenticateUser.IsVisible = true;
                    AuthenticateButtonSection.IsVisible = true;

                }
            }
            );
            return _AuthenticateComplete.Task;
        }

        /// <summary>
        /// The button forwards to the control's sign-in, whose outcome comes back through the
        /// success and failure events.
        /// </summary>
        private void AuthenticateUserClicked(object sender, EventArgs e)
        {
            AuthenticateUser.SignUserIn(sender, e);
        }

        /// <summary>
        /// Clears the temporary session and hides the panel. TrySetResult(false) has no effect if
        /// the request was already completed.
        /// </summary>
        private void CancelAuthenticate(object sender, EventArgs e)
        {
            _session = null;
            AuthenticateUser.IsVisible = false;
            AuthenticateButtonSection.IsVisible = false;
            if(_AuthenticateComplete != null)
                _AuthenticateComplete.TrySetResult(false);
        }

    }
}
