/*
 * Shows saved users as tappable rows and lets the person sign in as one of them to swap the app's
 * session. Assigning SavedUsers rebuilds the rows. Tapping a row highlights it, builds a fresh
 * session that shares the current session's pre- and post-sign-on services, and hands that session
 * and the chosen record to the SwapUserEntry control. That control's events then drive the view:
 * its enabled state toggles the authenticate button, a failure shows an alert, and a success
 * passes the new session to the app. InitializeShow hides the entry and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Shared.Core.ServiceResponses.v1;
using Shared.Core.Services;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Autofac;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuSwapUserListView : StackLayout
	{
		private ICommand _SwapUserClick;

		private List<SavedUserRecord> _savedUsers;
		/// <summary>
		/// Row layouts in build order, repainted by OnSwapUserClick to show which row is selected.
		/// </summary>
		private List<StackLayout> _UIEntries;

		private Color _textColor;
		private Color _SelectedColor;
		private Color _dividerColor;

		private ISession _newSession;

		/// <summary>
		/// Holds -1 when no user is selected.
		/// </summary>
		private int _CurrentSwapUser = -1;

		public List<SavedUserRecord> SavedUsers
		{
			get { return _savedUsers; }
			// Each assignment rebuilds the rows at once, replacing whatever was shown.
			set { _savedUsers = value; BuildList(); }
		}
		public MenuSwapUserListView ()
		{
			InitializeComponent ();

			_UIEntries = new List<StackLayout>();

			_SwapUserClick = new Command<int>(OnSwapUserClick);

			_textColor = (Color)App.GetResourceValue("NeutralColor");
			_SelectedColor = (Color)App.GetResourceValue("NegativeColor");
			_dividerColor = (Color)App.GetResourceValue("SecondaryColor");

			SwapUserEntry.AuthenticateSuccess += SwapUserEntry_AuthenticateSuccess;
			SwapUserEntry.AuthenticateFailed += SwapUserEntry_AuthenticateFailed;
			SwapUserEntry.AuthenticateButtonEnabled += SwapUserEntry_AuthenticateButtonEnabled;

		}

		public void InitializeShow()
		{
			SwapUserEntry.IsVisible = false;
			_CurrentSwapUser = -1;

		}

		private async void OnCloseSwapUserList(object sender, EventArgs args)
		{
			// Phones slide the panel out to the right by its own width; other idioms fade it.
			// Either way the 300 ms animation is awaited first.
			if (Xamarin.Forms.Device.Idiom == TargetIdiom.Phone)
				await this.TranslateTo(this.Width, 0, 300);
			else
				await this.FadeTo(0, 300);

			// Hidden only after the animation finishes, so the slide or fade stays visible.
			this.IsVisible = false; 
		}


		private void SwapSignUserIn(object sender, EventArgs e)
		{
			SwapUserEntry.SignUserIn(sender, e);

		}


		private void BuildList()
		{
			// Both collections are cleared first so a reassignment does not add rows on top of old
			// ones. A null or empty list leaves the panel empty.
			_UIEntries.Clear();
			ScrollSavedUsers.Children.Clear();

			if (_savedUsers == null || _savedUsers.Count == 0)
				return;

			for (int i = 0; i < _savedUsers.Count; i++)
			{
				// Null records are skipped and get no row.
				if (_savedUsers[i] != null)
				{
					var divider = new BoxView()
					{
						Color = _dividerColor,
						HorizontalOptions = LayoutOptions.Fill
					};
					divider.HeightRequest = 1;
					divider.Margin = new Thickness(15, 0, 15, 0);

					var swapUserStackLayout = new StackLayout
					{
						
						BackgroundColor = Color.Transparent,
						HeightRequest = 50,
						Margin = new Thickness(10, 0, 10, 0),
						Padding = new Thickness(10, 0, 10, 0),
						HorizontalOptions = LayoutOptions.Fill,
						VerticalOptions = LayoutOptions.Start,
						Orientation = StackOrientation.Horizontal,
						Children =
							{
								new Label{
								FontSize = 18,
								BackgroundColor = Color.Transparent,
								TextColor = _textColor,
								VerticalTextAlignment = TextAlignment.Center,
								HorizontalOptions=LayoutOptions.StartAndExpand,
								VerticalOptions = LayoutOptions.Center,
								Text = _savedUsers[i].Name
									},
								new Label{
								FontSize = 18,
								BackgroundColor = Color.Transparent,
								TextColor = _textColor,
								VerticalTextAlignment = TextAlignment.Center,
								HorizontalOptions= LayoutOptions.End,
								VerticalOptions = LayoutOptions.Center,
								Text = App.Current.CustomerSettings.GetDisplayServiceName(_savedUsers[i].Service)
								}
							}
					};

					_UIEntries.Add(swapUserStackLayout);
					ScrollSavedUsers.Children.Add(swapUserStackLayout);
					if (i < _savedUsers.Count)
						ScrollSavedUsers.Children.Add(divider);
					// The parameter is the record's index in _savedUsers, which OnSwapUserClick
					// uses to look up the record.
					swapUserStackLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = _SwapUserClick, CommandParameter = i });
				}
			}
		}

		private async void OnSwapUserClick(int index)
		{
			// Only the tapped row gets the selected color; every other row is reset to
			// transparent.
			for (int i = 0; i < _UIEntries.Count; i++)
			{
				if (i == index)
					_UIEntries[i].BackgroundColor = _SelectedColor;
				else
					_UIEntries[i].BackgroundColor = Color.Transparent;
			}

			_CurrentSwapUser = index;
			
			// Each tap builds a new session from container-resolved dependencies. The current
			// session stays in place until a successful sign-in hands the new one to
			// App.Current.SwapUser.
			_newSession = new Services.Session(AppContainer.Container.Resolve<Interfaces.IDeviceHelper>(), AppContainer.Container.Resolve<Interfaces.IDeviceSettings>(), AppContainer.Container.Resolve<Interfaces.ICustomerSettings>());
			((Services.Session)_newSession)._preSignOnService = ((Services.Session)App.Current.Session)._preSignOnService;
			((Services.Session)_newSession)._postSignOnService = ((Services.Session)App.Current.Session)._postSignOnService;

			SwapUserEntry.Session = _newSession;
			SwapUserEntry.SavedUser = _savedUsers[index];
			SwapUserEntry.IsVisible = true;
			AuthenticateButton.IsVisible = true;
			
			// For biometric users, the Touch ID prompt opens after a 250 ms wait.
			if (SwapUserEntry.SavedUser.UsingBioMetric)
			{
				await Task.Delay(250);
				SwapUserEntry.ShowTouchID(true);
			}
		}

		private void SwapUserEntry_AuthenticateButtonEnabled(object sender, Shared.Core.Controls.AuthenticateButtonEnabledEventArgs e)
		{
			
			AuthenticateButton.IsEnabled = e.IsEnabled;
		}

		private void SwapUserEntry_AuthenticateFailed(object sender, Controls.AuthenticateStatusEventArgs e)
		{
			// Messages are joined with CRLF: "A" and "B" become "A\r\nB". With no messages,
			// message stays null and the fallback text is shown.
			string message = null;
			if (e.AuthenticateResponse.Messages != null)
			{
				for (int i = 0; i < e.AuthenticateResponse.Messages.Count; i++)
				{
					message += (i > 0 ? "\r\n" : "") + e.AuthenticateResponse.Messages[i].Message;
				}
			}
				
			if (message == null)
				message = "Sign On Failed";

			App.Current.MainPage.DisplayAlert("", message, "OK");
		}

		private void SwapUserEntry_AuthenticateSuccess(object sender, Controls.AuthenticateStatusEventArgs e)
		{

			// Stores the chosen record's name on the new session before the app swaps to it, along
			// with the response's redirect URL.
			_newSession.LastSavedUserName = SwapUserEntry.SavedUser.Name;
			
			App.Current.SwapUser(_newSession, SwapUserEntry.SavedUser, e.AuthenticateResponse.RedirectUrl);
		}
	}
}
