/*
 * Shows one saved user as a row with their name and a biometric switch, and hands remove and
 * switch requests to the owning ManageSavedUsersView. The _initializing flag marks switch changes
 * made by code, so the toggle handler ignores them. While a confirmation or parent request is
 * pending, the row is tinted with the NegativeColor resource.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Shared.Core.Models;
using Shared.Core.Services;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageSavedUserRowView : StackLayout
    {
        /// <summary>
        /// True while code sets the switch, so OnBioMetricToggle returns without contacting the
        /// parent.
        /// </summary>
        bool _initializing;

        ManageSavedUsersView _Parent;
        SavedUserRecord _savedUser;
        Color _optionColor;

        public SavedUserRecord SavedUser { get { return _savedUser; } }
        public ManageSavedUserRowView(SavedUserRecord savedUser, ManageSavedUsersView parent)
        {
            InitializeComponent();
            // Set before assigning IsToggled below, so loading the saved value does not send a
            // biometric change request.
            _initializing = true;

            _Parent = parent;
            _savedUser = savedUser;
            UserLabel.Text = savedUser.Name;
            UserBioMetricToggle.IsToggled = savedUser.UsingBioMetric;
            UserBioMetricToggle.IsEnabled = parent.BioMetricEnabled;

            _initializing = false;

            _optionColor = (Color)App.GetResourceValue("NegativeColor");
        }

        internal void UpdateBiometric(bool enabled)
        {
            _initializing = true;
            UserBioMetricToggle.IsEnabled = enabled;
            _initializing = false;
        }

        public async void OnRemoveUser(object sender, EventArgs e)
        {
            UserRow.BackgroundColor = _optionColor;
            // On Forget the parent removes the row, so the tint is only cleared on Cancel.
            if(await App.Current.MainPage.DisplayAlert("Forget Saved User", "By clicking forget, this user will have to enter their full credentials on the next login.", "Forget", "Cancel"))
            {
                _Parent.Remove(this);
            }
            else
            {
                UserRow.BackgroundColor = Color.Transparent;
            }
        }
        public async void OnBioMetricToggle(object sender, ToggledEventArgs args)
        {
            //if we are initializing the form, ignore toggle events
            if (_initializing) { return; }
            //indicate click action on row
            UserRow.BackgroundColor = _optionColor;
            //sends a request to the parent view that the user has requested a biometric change on this row
            bool result = await _Parent.RequestChangeBioMetric(this, args.Value);
            //clear the click indicator
            UserRow.BackgroundColor = Color.Transparent;
            //if the user request to change biometric failed
            if (!result)
            {
                // Puts the switch back to its old value without re-entering this handler; for
                // example, a refused switch-on (args.Value true) is set back to false.
                _initializing = true;
                UserBioMetricToggle.IsToggled = !args.Value;
                _initializing = false;
            }
            else
            {
                // The record changes only after the parent accepts the request, and then the
                // parent is asked to save it.
                _savedUser.UsingBioMetric = args.Value;
                _Parent.SaveUserRecord(this);
            }
        }

    }
}
