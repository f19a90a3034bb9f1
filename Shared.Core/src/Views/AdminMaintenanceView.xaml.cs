/*
 * An admin panel that asks for an admin code and checks it through the session before showing any
 * admin actions. The constructor adds one tappable label per configured environment, and each
 * label passes its list index to the app's environment switch. A correct code hides the code
 * section and shows the environment list, plus the maintenance-bypass and remove-users buttons
 * when they apply. Failed attempts are counted, and enough of them close the panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Views

{
    public partial class AdminMaintenanceView : StackLayout
    {
        DeviceSettings _deviceSettings;
        /// <summary>
        /// Counts code attempts since the last success; a correct code resets it to zero.
        /// </summary>
        int _loginTries;

        public AdminMaintenanceView()
        {
            InitializeComponent();

            _deviceSettings = DependencyService.Get<DeviceSettings>(DependencyFetchTarget.GlobalInstance);
            ICommand entrySelected = new Command<int>(OnEntrySelect);

            Color neutralColor = (Color)App.GetResourceValue("NeutralColor");

            // Each environment gets a thin neutral divider, a bar in its overlay color, and a name
            // label.
            for (int i = 0; i < App.Current.EnvironmentList.Count; i++)
            {
                EnvironmentDefinition envDef = App.Current.EnvironmentList[i];

                EnvironmentList.Children.Add(new BoxView { HeightRequest = 1, Margin = new Thickness(0, 15, 0, 0), HorizontalOptions = LayoutOptions.Fill, Color = neutralColor });
                EnvironmentList.Children.Add(new BoxView { WidthRequest = 150, HeightRequest = 4, Margin = new Thickness(0, 0, 0, 15), HorizontalOptions = LayoutOptions.Center, Color = envDef.OverlayColor });
                Label label = new Label() { FontSize = 18, HorizontalOptions = LayoutOptions.Center, Text = envDef.Name, TextColor = neutralColor };
                // The loop index is stored as the tap parameter, so each label selects its own
                // environment by position.
                label.GestureRecognizers.Add(new TapGestureRecognizer() { Command = entrySelected, CommandParameter = i });
                EnvironmentList.Children.Add(label);
            }

            // Index 0 is treated as production, so the switch-to-production button is hidden when
            // it is already current.
            if (App.Current.CurrentEnvironment == App.Current.EnvironmentList[0])
                buttonProduction.IsVisible = false;
        }

        void OnEntrySelect(int index)
        {
            App.Current.SelectNewEnvironment(index);
        }

        void OnClose(object sender, EventArgs e)
        {
            (this.Parent as Controls.ContentPanel)?.Close();
        }

        async void OnAdminCodeEntry(object sender, EventArgs e)
        {
            // The counter goes up before validation, so failures one to three show a toast and the
            // fourth (count 4 > 3) closes the panel.
            _loginTries++;

            App.Current.LayoutManager.ShowSpinner(null, false, 15);

            string code = AdminCodeEntry.Text;
            MobileResponse response = await App.Current.Session.ValidateAdminCode(code);

            App.Current.LayoutManager.HideSpinner();

            if (response.HasError)
            {
                bool closed = true;

                if (_loginTries > 3)
                    OnClose(null, null);
                else
                    closed = false;

                if (!closed)
                    App.Current.LayoutManager.AddToastAlert("Error", "Admin code is not correct.");

                return;
            }

            _loginTries = 0;

            AdminCodeSection.IsVisible = false;

            // Each button appears only when it can act: the session is in maintenance, or saved
            // users exist. The separator shows if either button is visible.
            buttonBypassMaint.IsVisible = App.Current.Session.IsMaintenance;
            buttonRemoveUsers.IsVisible = _deviceSettings.GetSavedUserList(null).Count > 0;

            CodeSeperator.IsVisible = buttonBypassMaint.IsVisible || buttonRemoveUsers.IsVisible;
            EnvironmentList.IsVisible = true;
        }

        void OnSwitchToProduction(object sender, EventArgs e)
        {
            OnEntrySelect(0);
        }

        void OnBypassMaintenance(object sender, EventArgs e)
        {
            App.Current.Session.IsMaintenanceBypass = true;
            // The bypass flag and the entered code are set before the login request is sent.
            App.Current.Session.MaintenanceCode = AdminCodeEntry.Text;
            App.Current.LayoutManager.HandleBridgeRequest(new BridgeActionTask(BridgeAction.Login, null), null, null);

            OnClose(sender, e);
        }

        void OnRemoveUsers(object sender, EventArgs e)
        {
            // Clears every saved user, the last user and the biometric data, then hides the button
            // and updates the separator.
            List<string> userList = _deviceSettings.GetSavedUserList(null);

            if (userList != null)
            {
                for (int i = 0; i < userList.Count; i++)
                {
                    _deviceSettings.RemoveSavedUser(userList[i]);
                }
            }

            if (_deviceSettings.LastUser != null)
                _deviceSettings.LastUser = null;

            _deviceSettings.RemoveBioMetric();

            buttonRemoveUsers.IsVisible = false;
            CodeSeperator.IsVisible = buttonBypassMaint.IsVisible || buttonRemoveUsers.IsVisible;
        }
    }
}
