/*
 * Builds and drives a slide-out app menu: a header with the signed-in user's name and last login,
 * then grouped tiles of menu entries, plus a sub-menu panel layered over the tiles. BuildMenu
 * fetches the groups and lays them out, and records each tile's model in _menuList so the tapped
 * tile's list index finds its model again; sub-menu rows use _subMenuList the same way. A tap
 * either opens the sub-menu panel, opens an external URI, or turns the entry's URL into a bridge
 * task that LayoutManager.HandleBridgeRequest runs on a background thread. Menu handlers reset the
 * logo tap counter, so only consecutive logo taps count toward opening the admin view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Forms;
using Shared.Core.Models;
using Shared.Core.Controls;
using System.Globalization;
using Autofac;
using Shared.Core.Interfaces;

namespace Shared.Core.Views
{
    public partial class MenuView : BaseContentView
	{
		private bool _enableSwapUsers;

		/// <summary>
		/// Index in _menuList of the entry whose groups are now built into SubEntriesPanel, or -1
		/// when the panel does not match any top-level entry and must be rebuilt on the next tap.
		/// </summary>
		private int _prevSubMenu = -1;
		private readonly ICommand _tapCommand;
		private readonly ICommand _tapSubCommand;
		/// <summary>
		/// Default margin for group titles; sub-menu groups after the first replace it with a
		/// top-only margin.
		/// </summary>
		private readonly Thickness _titleMargin = new Thickness(10, 25, 10, 5);

		private Color _separatorColor;
		private Color _groupTitleColor;

		private Color _iconColor;
		private Color _entryTextColor;

        /// <summary>
        /// Models of the top-level tiles in layout order; a tile's position here is the
        /// CommandParameter its tap recognizer sends to OnClickCommand.
        /// </summary>
        private readonly List<MenuItemModel> _menuList;
        private readonly List<MenuItemModel> _subMenuList;
        /// <summary>
        /// Cached menu groups; BuildMenu fetches them only while this is null, which Refresh
        /// forces.
        /// </summary>
        private List<MenuGroupModel> _groupItems;

        private const double EntryWidth = 105;
		private const double EntrySpacing = 15;

		private MenuSwapUserListView swapUserList;
		private List<string> _userList;

		/// <summary>
		/// Counts consecutive logo taps; the other handlers set it back to 0.
		/// </summary>
		private int _logoClickCount;
        private readonly ICustomerSettings _customerSettings;

		public MenuView()
		{
            // EnableSwapUsers is read from customer settings before the layout exists, so later
            // UpdateSwapUser calls see the configured value.
            _customerSettings = AppContainer.Container.Resolve<ICustomerSettings>();
			EnableSwapUsers = _customerSettings.EnableSwapUsers;
			InitializeComponent();

			// Both commands must exist before BuildMenu, because every tap recognizer it creates
			// captures these instances.
			_tapCommand = new Command<int>(OnClickCommand);
			_tapSubCommand = new Command<int>(OnSubClickCommand);
			_menuList = new List<MenuItemModel>();
			_subMenuList = new List<MenuItemModel>();

			//Accessiblity parameters
			AutomationProperties.SetIsInAccessibleTree(TextLogout, true);
			AutomationProperties.SetName(TextLogout, "Log Out");
			AutomationProperties.SetIsInAccessibleTree(CloseButton, true);
			AutomationProperties.SetName(CloseButton, "Close Menu");

			// Runs last since it fills the named elements that InitializeComponent creates.
			BuildMenu();
		}

		public bool EnableSwapUsers
		{
			get => _enableSwapUsers;
			// Raises a change only when the value differs; the swap-user icon and label visibility
			// are not recomputed here but in UpdateSwapUser.
			set
			{
				if (_enableSwapUsers != value)
				{
					_enableSwapUsers = value;
					OnPropertyChanged(nameof(EnableSwapUsers));
				}
			}
		}

		public void setLayoutMainMargin(Thickness newMargin)
        {
            MainPanel.Margin = newMargin;
        }

		void OnLogout(object sender, EventArgs args)
		{
			_logoClickCount = 0;
			App.Current.LayoutManager.HandleBridgeRequest(new BridgeActionTask(BridgeAction.Logout, null), null, null);
		}

		void OnToggleMenu(object sender, EventArgs args)
		{
            _logoClickCount = 0;
			App.Current.LayoutManager.ToggleMenu();
		}

		public void OnSubEntryClose(object sender, EventArgs args)
		{
            CloseSubEntry(true);
		}


		/// <summary>
		/// Hides the sub-menu panel and shows the main entries again; returns at once when the
		/// panel is missing or already hidden. With animate, tablets fade it out while other
		/// devices slide it left by the view's width before hiding. Lowering the panel afterwards
		/// puts it back under the main entries in the drawing order.
		/// </summary>
		public async void CloseSubEntry(bool animate)
        {
            _logoClickCount = 0;
            if (SubEntriesScroll == null || SubEntriesScroll.IsVisible == false)
				return;

			if (animate)
			{
			    if (Device.Idiom == TargetIdiom.Tablet)
			    {
				    await SubEntriesScroll.FadeTo(0, 300, Easing.Linear);
			    }
			    else
			    {
				    await SubEntriesScroll.TranslateTo(-this.Width, 0, 300, Easing.Linear);
			    }
			}

			SubEntriesScroll.IsVisible = false;
			EntriesScroll.IsVisible = true;
			ParentEntryLayout.LowerChild(SubEntriesScroll);

		}

        /// <summary>
        /// Handles a top-level tile tap, where index comes from the tile's recognizer and points
        /// into _menuList.
        /// </summary>
        public void OnClickCommand(int index)
		{
            _logoClickCount = 0;
            var menuObj = _menuList[index];
			if (menuObj.isSubMenu)
			{
				// The sub-menu content is rebuilt only when a different entry was tapped; tapping
				// the same entry again reuses the existing rows and _subMenuList.
				if (_prevSubMenu != index)
				{
					this._subMenuList.Clear();
					SubEntriesPanel.Children.Clear();
					for (int i = 0; i < menuObj.Groups.Count; i++)
					{
						AddSubMenuSection(i == 0, SubEntriesPanel, menuObj.Groups[i]);
					}
					_prevSubMenu = index;
				}

				// Tablets start the panel transparent and fade it in; other devices start it one
				// view width to the left and slide it to 0. Raising it places it above the main
				// entries before the animation.
				Device.BeginInvokeOnMainThread(async () =>
				{
					if (Device.Idiom == TargetIdiom.Tablet)
					{
						SubEntriesScroll.Opacity = 0;
						SubEntriesScroll.IsVisible = true;
						ParentEntryLayout.RaiseChild(SubEntriesScroll);
						await SubEntriesScroll.FadeTo(1, 300, Easing.Linear);
					}
					else
					{
						SubEntriesScroll.TranslationX = -this.Width;
						SubEntriesScroll.IsVisible = true;
						ParentEntryLayout.RaiseChild(SubEntriesScroll);
						await SubEntriesScroll.TranslateTo(0, 0, 300, Easing.Linear);
					}
				});

				return;
			} else if ((menuObj.deviceFeatures & (int)DeviceFeature.NewBrowserWindow) > 0)
            {
                Device.OpenUri(new Uri(menuObj.Url));
                return;
            }

			var url = menuObj.Url;
			// Relative URLs are made absolute. A URL starting with neither "http" nor "~" gets
			// BaseUrl prefixed, whose argument is true unless the URL already starts with AppPath;
			// e.g. "/news" not under AppPath becomes BaseUrl(true) + "/news". Every "~" in the URL
			// is then replaced by BaseUrl(true), so "~/news" becomes BaseUrl(true) + "/news".
			url = (!url.StartsWith("http", StringComparison.CurrentCultureIgnoreCase) && !url.StartsWith("~")
				? App.Current.CurrentEnvironment.BaseUrl(!url.StartsWith(App.Current.CurrentEnvironment.AppPath, StringComparison.CurrentCultureIgnoreCase))
				: "") + url.Replace("~", App.Current.CurrentEnvironment.BaseUrl(true));
			//if available in the bridge then do it else open the url in the special browser
            var task = Bridge.IsUrlHandled(url);
			if (task == null || task.Action == BridgeAction.NoAction || !Bridge.IsActionExternal(task))
			{
				var action = BridgeAction.LoadContentMain;
				if (string.Compare(menuObj.Target, "modal", StringComparison.CurrentCultureIgnoreCase) == 0)
					action = BridgeAction.ShowModal;
				if (string.Compare(menuObj.Target, "fullmodal", StringComparison.CurrentCultureIgnoreCase) == 0)
					action = BridgeAction.ShowFullModal;

                // The URL is URL-encoded into the query so its own '?' and '&' do not break the
                // hybrid URI.
                task = new BridgeActionTask(action, new Uri("hybrid://" + action + "?url=" + WebUtility.UrlEncode(url)));
                if (menuObj.UserAgent != null)
                    task.Parameters["UserAgent"] = menuObj.UserAgent;
                if (menuObj.ShowCloseBtn)
                    task.Parameters["ShowCloseBtn"] = menuObj.ShowCloseBtn.ToString();
			}


			// The request is handed to a background thread, so this handler returns before it is
			// handled.
			Task.Run(() =>
			{
				App.Current.LayoutManager.HandleBridgeRequest(task, null, null);
			});
		}

		/// <summary>
		/// Handles a tap on a sub-menu row, with index pointing into _subMenuList. Unlike
		/// OnClickCommand it does not ask Bridge.IsUrlHandled, maps only the "modal" target, and
		/// passes no ShowCloseBtn parameter.
		/// </summary>
		public void OnSubClickCommand(int index)
		{
            _logoClickCount = 0;
            var menuObj = _subMenuList[index];
			if (menuObj.isSubMenu)
			{
				// A nested sub-menu replaces the panel's rows in place without animation;
				// _prevSubMenu becomes -1 because the panel no longer matches any top-level entry,
				// so the next top-level tap rebuilds it.
				_subMenuList.Clear();
				SubEntriesPanel.Children.Clear();
				for (int i = 0; i < menuObj.Groups.Count; i++)
				{
					AddSubMenuSection(i == 0, SubEntriesPanel, menuObj.Groups[i]);
				}

				_prevSubMenu = -1;
				EntriesScroll.IsVisible = false;
				SubEntriesPanel.IsVisible = true;
				return;
			}
			else if ((menuObj.deviceFeatures & (int)DeviceFeature.NewBrowserWindow) > 0)
			{
				Device.OpenUri(new Uri(menuObj.Url));
				return;
			}

			var action = BridgeAction.LoadContentMain;
			if (String.Compare(menuObj.Target, "modal", StringComparison.CurrentCultureIgnoreCase) == 0)
				action = BridgeAction.ShowModal;

			var url = menuObj.Url;
			url = (!url.StartsWith("http", StringComparison.CurrentCultureIgnoreCase) && !url.StartsWith("~")
				? App.Current.CurrentEnvironment.BaseUrl(!url.StartsWith(App.Current.CurrentEnvironment.AppPath, StringComparison.CurrentCultureIgnoreCase))
				: "") + url.Replace("~", App.Current.CurrentEnvironment.BaseUrl(true));
			var task = new BridgeActionTask(action, new Uri("hybrid://" + action + "?url=" + WebUtility.UrlEncode(url)));
            if (menuObj.UserAgent != null)
                task.Parameters["UserAgent"] = menuObj.UserAgent;

            Task.Run(() =>
			{
				App.Current.LayoutManager.HandleBridgeRequest(task, null, null);
			});
		}

		/// <summary>
		/// Fills the header and rebuilds all tiles, clearing _menuList with the panel's children so
		/// tile indices restart at 0.
		/// </summary>
		private void BuildMenu()
		{
			var settings = DependencyService.Get<DeviceSettings>();

            // Only PrimaryColor has a fallback; SecondaryColor and HeavyNeutralColor are cast
            // directly and must resolve to Color values.
            _groupTitleColor = (Color?) App.GetResourceValue("PrimaryColor") ?? Color.FromHex("#00c000");
		    _separatorColor = (Color) App.GetResourceValue("SecondaryColor");
            _iconColor = (Color?) App.GetResourceValue("PrimaryColor") ?? Color.FromHex("#00afef");
            _entryTextColor = (Color) App.GetResourceValue("HeavyNeutralColor");

            var authenticated = App.Current.Session.IsAuthenticated;

			if (authenticated)
			{
				Username.Text = App.Current.Session.FirstName + " " + App.Current.Session.LastName;
                // DateTime.MinValue marks a user with no earlier login, shown as "Never"; any
                // other value is converted to local time and shown as month/day/year.
                if (App.Current.Session.LastLoginUtc != DateTime.MinValue)
				    LastLogin.Text = "Last Login: " + TimeZoneInfo.ConvertTime(App.Current.Session.LastLoginUtc, TimeZoneInfo.Local).ToString("MM/dd/yyyy");
                else
                    LastLogin.Text = "Last Login: Never";


				// Saved users are loaded only when authenticated, so _userList stays null for
				// anonymous sessions.
				_userList = settings.GetSavedUserList(App.Current.Session.LastSavedUserName);
				UpdateSwapUser(false);
			}


			if (_groupItems == null)
				_groupItems = App.Current.Menu.GetMenuList(authenticated);

            _menuList.Clear();
			EntriesPanel.Children.Clear();
			
			for (int i = 0; i < _groupItems.Count; i++)
			{
				AddGroupSection(i == 0, EntriesPanel, _groupItems[i]);
			}


			// The user header and both logout controls are shown only for an authenticated
			// session.
			UserInfoPanel.IsVisible = IconLogout.IsVisible = TextLogout.IsVisible = authenticated;
		}

		/// <summary>
		/// The swap-user icon and label show only when EnableSwapUsers is true and the saved-user
		/// list has at least one name; loadList re-reads that list from device settings first.
		/// </summary>
		public void UpdateSwapUser(bool loadList)
		{
			if (loadList)
			{
				var settings = DependencyService.Get<DeviceSettings>();
				_userList = settings.GetSavedUserList(App.Current.Session.LastSavedUserName);
			}
			SwapUserIcon.IsVisible = _userList != null && _userList.Count > 0 && this.EnableSwapUsers;
			SwapUserLabel.IsVisible = _userList != null && _userList.Count > 0 && this.EnableSwapUsers;
		}

		/// <summary>
		/// Lays out one group as a bold title, a separator line, then rows of tiles, each row being
		/// a Grid of equal star columns wrapped in a padded ContentView.
		/// </summary>
		void AddGroupSection(bool isFirst, StackLayout layout, MenuGroupModel groupModel)
		{
			var columnCount = Device.Idiom == TargetIdiom.Phone ? 2 : 3;

			var iconStyle = App.GetStyle("IconFontLabel");
			var title = new Label()
			{
				FontSize = 16,
				FontFamily = (string)(OnPlatform<string>)App.GetResourceValue("LatoRegular"),
				FontAttributes = FontAttributes.Bold,
				TextColor = _groupTitleColor,
				Text = groupModel.Title,
				Margin = _titleMargin
			};

			layout.Children.Add(title);
			layout.Children.Add(new BoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 1,
				Color = _separatorColor,
			});

			int column = 0;
			Grid grid = null;
			ContentView mainGridView = null;

			foreach (var menuModel in groupModel.Items)
			{
				// A new row grid starts once column passes columnCount. Each row therefore holds
				// columnCount + 1 tiles, matching the columnCount + 1 star columns added below. On
				// a phone that is 3 tiles per row, elsewhere 4.
				if (grid == null ||  column > columnCount)
				{
					// The finished row is added only when the next one starts; the last row is
					// added after the loop.
					if (grid != null)
						layout.Children.Add(mainGridView);

					grid = new Grid
					{
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Margin = new Thickness(0, 0, 0, 0),
						
						RowSpacing = 0,
						ColumnSpacing = EntrySpacing,
						
						ColumnDefinitions = new ColumnDefinitionCollection()
					};
					mainGridView = new ContentView
					{
						BackgroundColor = Color.Transparent,
						Padding = new Thickness(0, EntrySpacing, 0, 0),
						Content = grid
					};
					
					
					for (int i = 0; i <= columnCount; i++)
					{
						grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
					}

					column = 0;
				}

				// Appending first and taking Count - 1 gives this tile's position in _menuList,
				// which becomes its tap parameter.
				this._menuList.Add(menuModel);
				var index = this._menuList.Count - 1;

				//create entry
				var row = new Grid
				{
					WidthRequest = EntryWidth,
					RowSpacing = 5,
					
					RowDefinitions = new RowDefinitionCollection()
					{
						new RowDefinition { Height = GridLength.Auto},
						new RowDefinition { Height = GridLength.Auto},
					}
				};

				var glyph = "";
				if (menuModel.IconGlyph != null)
				{
					// IconGlyph is parsed as a hexadecimal code point after every "0x" is removed;
					// e.g. "0xf101" becomes 0xF101 and then a one-character string. A non-hex
					// value makes int.Parse throw.
					glyph = Char.ConvertFromUtf32(int.Parse(menuModel.IconGlyph.Replace("0x", ""), NumberStyles.HexNumber));
				}

				var icon = new Label
				{
					FontSize = 32,
					Style = iconStyle,
					TextColor = this._iconColor,
					HorizontalTextAlignment = TextAlignment.Center,
					Text = glyph
				};
				var text = new Label
				{
					FontSize = 12,
					TextColor = this._entryTextColor,
					HorizontalTextAlignment = TextAlignment.Center,
					Text = menuModel.Title.ToUpper()
				};
				AutomationProperties.SetIsInAccessibleTree(icon, true);
				AutomationProperties.SetName(icon, menuModel.Title);
				AutomationProperties.SetIsInAccessibleTree(text, true);
				row.Children.Add(icon);
				row.Children.Add(text);
				Grid.SetRow(icon, 0);
				Grid.SetRow(text, 1);
				var tap = new TapGestureRecognizer
				{
					Command = this._tapCommand,
					CommandParameter = index,
					NumberOfTapsRequired = 1
				};
				row.GestureRecognizers.Add(tap);

				grid.Children.Add(row);

				// Columns run 0 to columnCount; the check above starts a new row once column
				// passes columnCount.
				Grid.SetColumn(row, column);
				column++;
			}

			if (mainGridView != null)
				layout.Children.Add(mainGridView);
		}

		/// <summary>
		/// Lays out one sub-menu group as a title, a separator, then one horizontal icon-and-title
		/// row per entry, each followed by a faint line indented to match the rows.
		/// </summary>
		private void AddSubMenuSection(bool isFirst, StackLayout layout, MenuGroupModel groupModel)
		{

			var iconStyle = App.GetStyle("IconFontLabel");
			var title = new Label
            {
				FontSize = 12,
				FontFamily = (string)(OnPlatform<string>)App.GetResourceValue("LatoRegular"),
				FontAttributes = FontAttributes.Bold,
				TextColor = _groupTitleColor,
				Text = groupModel.Title,
				Margin = _titleMargin
			};


			// Groups after the first replace the default title margin with a 35-unit top gap and
			// no side margins.
			if (!isFirst)
				title.Margin = new Thickness(0, 35, 0, 0);

			layout.Children.Add(title);
			layout.Children.Add(new BoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 1,
				Color = _separatorColor
			});

			foreach (var menuModel in groupModel.Items)
			{
				// Same indexing scheme as the tiles, but against _subMenuList and _tapSubCommand.
				this._subMenuList.Add(menuModel);
				var index = this._subMenuList.Count - 1;

				var glyph = "";
				if (menuModel.IconGlyph != null)
				{
					glyph = Char.ConvertFromUtf32(int.Parse(menuModel.IconGlyph.Replace("0x", ""), NumberStyles.HexNumber));
				}

				//create entry
				var row = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Spacing = 5,
					Margin = new Thickness(20, 10, 0, 8),
					Children =
					{
						new Label
						{
							FontSize = 25,
							Style = iconStyle,
							TextColor = this._iconColor,
							Text = glyph,
							VerticalTextAlignment = TextAlignment.Center
						},
						new Label
						{
							FontSize = 14,
							TextColor = this._entryTextColor,
							HorizontalTextAlignment = TextAlignment.Center,
							Text = menuModel.Title,
							VerticalTextAlignment = TextAlignment.Center
						}
					}
				};

				var tap = new TapGestureRecognizer
				{
					Command = this._tapSubCommand,
					CommandParameter = index,
					NumberOfTapsRequired = 1
				};
				AutomationProperties.SetIsInAccessibleTree(row, true);
				AutomationProperties.SetName(row, menuModel.Title);

				row.GestureRecognizers.Add(tap);
				 

				layout.Children.Add(row);
				layout.Children.Add(new BoxView
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					HeightRequest = 1,
					Color = _separatorColor,
					Opacity = 0.3,
					Margin = new Thickness(20, 0, 0, 0)
				});
			}
		}

        /// <summary>
        /// Drops the cached groups and the sub-menu marker so BuildMenu fetches the menu again,
        /// e.g. after the session's sign-in state changes.
        /// </summary>
        public void Refresh()
        {
            _groupItems?.Clear();
            _groupItems = null;
            _prevSubMenu = -1;
            BuildMenu();
        }

		private void OnShowSwapUserList(object sender, EventArgs e)
		{
            _logoClickCount = 0;
			// The swap-user view is built once, from the saved users listed at that moment; later
			// UpdateSwapUser(true) calls do not change its SavedUsers. It expects _userList to
			// have been loaded by BuildMenu.
			if (swapUserList == null)
			{
				swapUserList = new MenuSwapUserListView
				{
					IsVisible = false,
					Opacity = 0
				};

				List<SavedUserRecord> items = new List<SavedUserRecord>();
				var settings = DependencyService.Get<DeviceSettings>();
				for (int i = 0; i < _userList.Count; i++)
				{
					items.Add(settings.GetSavedUser(_userList[i]));
				}
				swapUserList.SavedUsers = items;

				// Proportional bounds of (0, 0, 1, 1) with all flags make the view cover the whole
				// parent layout.
				ParentEntryLayout.Children.Add(swapUserList, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
			}


			swapUserList.InitializeShow();

			// Phones slide the list in from the right edge; other devices fade it in. Neither
			// animation is awaited.
			if (Device.Idiom == TargetIdiom.Phone)
			{
				swapUserList.TranslationX = this.Width;
				swapUserList.Opacity = 1;
				swapUserList.IsVisible = true;
				swapUserList.TranslateTo(0, 0, 300);
			}
			else
			{
				swapUserList.IsVisible = true;
				swapUserList.FadeTo(1, 300);
			}
		}

		private void OnLogoClick(object sender, EventArgs e)
		{
			_logoClickCount++;
			// The admin maintenance view opens on the sixth consecutive logo tap, after which
			// counting starts over.
			if (_logoClickCount > 5)
			{ 
				_logoClickCount = 0;
				var view = new AdminMaintenanceView();
				App.Current.LayoutManager.LoadContentPanel(view, ViewTarget.Modal, AnimationType.Fade);
			}
		}
	}
}
