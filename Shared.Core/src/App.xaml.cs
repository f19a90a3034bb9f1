/*
 * Boots the Xamarin.Forms app. The constructor builds the Autofac container from the setup's
 * builder, picks the current environment, chooses a phone or tablet layout manager by idiom, and
 * wires the session and menu. It then whitelists server URLs, applies the theme and installs the
 * main layout. SelectNewEnvironment and SwapUser later replace or refill the session and reload
 * content through LayoutManager. The lifecycle overrides record the sleep time so that a long
 * absence raises a session timeout. A 30-second polling timer checks session status until paused
 * or stopped, and static helpers read values from the merged application resources.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.Collections.Generic;
using System.Threading;
using Autofac;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Messages;
using Shared.Core.Models;
using Shared.Core.Services;
using Shared.Core.Themes;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Shared.Core.Controls;
using Shared.Core.Models.Enums;

namespace Shared.Core
{
	public partial class App : Application
	{

		/// <summary>
		/// Raises PropertyChanged only when the state actually changes, so setting the same state
		/// again does not refresh bindings.
		/// </summary>
		public SecurityCoverState SecurityCoverState
		{
			get => this._securityCoverState;
			set
			{
				if(this._securityCoverState != value)
				{
					this._securityCoverState = value;
					OnPropertyChanged(nameof(SecurityCoverState));
				}
			}
		}
		public Boolean UsingScreenReader { get; set; }
		public static IContainer Container { get; set; }
		public ISession Session { get; private set; }

		/// <summary>
		/// An object used to communicate customer specific settings to sharedcore.
		/// </summary>
		public ICustomerSettings CustomerSettings { get; set; }

		/// <summary>
		/// Object to store information about individual menu options.
		/// </summary>
		public MenuBusiness Menu { get; private set; }

		/// <summary>
		/// Manages switching between embedded layouts, modals, and chromeless modals.
		/// </summary>
		internal ILayoutManager LayoutManager { get; set; }

		/// <summary>
		/// Gets or sets the DEV / QA12 / PRODUCTION / etc environment object
		/// </summary>
		internal EnvironmentDefinition CurrentEnvironment { get; private set; }
		public List<EnvironmentDefinition> EnvironmentList { get; private set; }

		/// <summary>
		/// Used to display a sign on message to notify user that they have been signed out from a different device.
		/// </summary>
		public bool LastSignOutByUser { get; set; }

		/// <summary>
		/// Used to determine which session options should be enabled on this device
		/// </summary>
		public int SupportedSessionOptions { get; set; }

		public DeviceFeature DeviceFeatures { get; set; }

		/// <summary>
		/// Used to denote whether or not sharedcore already displayed a native control for Fingerprint or FaceRecognition
		/// </summary>
		public bool BioMetricDisplayed { get; set; }
		public bool NativeModalActive;

		/// <summary>
		/// Used for next sign onattempt to either validate if passed to them form s push notification, 
		/// or use for the next sign in and then clear.
		/// </summary>
		public string LastSignOnToken { get; set; }

		//Distiguishes between backgrounding and sleep mode.
		public bool isPaused { get { return _Paused; } }

		//Used not to send user to sign on screen when backgrounding for less than two minutes.
		public const double ResumeTimeout = 2;

		public const string NativeNavigationMessage = "Shared.Core.NativeNavigationMessage";

		/// <summary>
		/// Evaluated once when the type is initialized, so it reflects the idiom at startup.
		/// </summary>
		public static bool IsPhone = Device.Idiom == TargetIdiom.Phone;

		/// <summary>
		/// Set by OnSleep and reset to DateTime.MinValue by OnResume; MinValue means there is no
		/// sleep timestamp to compare.
		/// </summary>
		private DateTime _pausedDateUtc;
		private Boolean _Paused;
		private Boolean _timerRunning;
		/// <summary>
		/// Incremented by each StartSessionTimer. A timer callback whose captured generation no
		/// longer matches stops itself, so a restart leaves only the newest timer polling.
		/// </summary>
		private int _timerGeneration;
		/// <summary>
		/// Holds the token of the SwapUser in progress; cancelling it ends SwapUser's 60-second
		/// wait early.
		/// </summary>
		private CancellationTokenSource _swapUserCompleteToken;
		public CancellationTokenSource SwapUserCompleteToken
		{
			get { return this._swapUserCompleteToken; }
		}

        private SecurityCoverState _securityCoverState = SecurityCoverState.Closed;
		/// <summary>
		/// Order matters here: customer settings and the layout manager must be registered on the
		/// builder before CreateContainer, and the session is resolved only after
		/// IInitializeService.Initialize has run.
		/// </summary>
		public App(IAppSetup setup, ICustomerSettings customerSettings)
		{

			InitializeComponent();

			var builder = setup.CreateBuilder();
			var deviceHelper = DependencyService.Get<IDeviceHelper>();

			var settings = DependencyService.Get<DeviceSettings>();
			// The device ID is initialized before the settings are handed to the customer settings
			// object.
			settings.InitDeviceID();	
			customerSettings.DeviceSettings = settings as IDeviceSettings;

			builder.Register(c =>
			{
				return customerSettings;
			}).As<ICustomerSettings>();
			CustomerSettings = customerSettings;
			EnvironmentList = CustomerSettings.GetAvailableEnvironments();

			// The environment is chosen by the saved name first, then by the customer default,
			// then as the first list entry. If names repeat, the loop keeps the last match. The
			// list must hold at least one entry for the fallback.
			if(settings.CurrentEnvironment != null)
			{
				for(int i = 0; i < EnvironmentList.Count; i ++)
				{
					if(EnvironmentList[i].Name == settings.CurrentEnvironment)
					CurrentEnvironment = EnvironmentList[i];
				}
			}
			if(CurrentEnvironment == null && customerSettings.DefaultEnvironment != null)
			{
				for(int i = 0; i < EnvironmentList.Count; i ++)
				{
					if(EnvironmentList[i].Name == customerSettings.DefaultEnvironment)
					CurrentEnvironment = EnvironmentList[i];
				}
			}
			if(CurrentEnvironment == null)
			CurrentEnvironment = EnvironmentList[0];
			// Persists the chosen name, so a saved name that no longer matches is replaced by the
			// environment actually used.
			if(settings.CurrentEnvironment == null || settings.CurrentEnvironment != CurrentEnvironment.Name)
			settings.CurrentEnvironment = CurrentEnvironment.Name;

			// 127 sets the low seven bits, enabling the first seven session options.
			SupportedSessionOptions = 127;
			// 0b00000000000000000000000001111111;

			DeviceFeatures = DeviceFeature.NewBrowserWindow; // 0b01000000000000000000000000000000;
			var cameraStatus = deviceHelper.CameraStatus;
			// The camera flag is added for every status except None and Restricted.
			if (cameraStatus != CameraStatus.None && cameraStatus != CameraStatus.Restricted)
				DeviceFeatures = DeviceFeatures | DeviceFeature.Camera;

			deviceHelper.ClearSessionCookie();
			// Unsupported, Tablet and Desktop get the tablet layout and every other idiom the
			// phone layout. Both are registered as single instances with property injection that
			// allows circular dependencies.
			switch(Device. Idiom)
				{
				case TargetIdiom.Unsupported:
				case TargetIdiom.Tablet:
				case TargetIdiom.Desktop:
					builder.RegisterType<TabletLayoutManager>().As<ILayoutManager>().SingleInstance().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
					break;
				default:
					builder.RegisterType<PhoneLayoutManager>().As<ILayoutManager>().SingleInstance().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
					break;
			}
			// The container is built here, so any registration has to happen above this line.
			AppContainer.Container = setup.CreateContainer(builder);

			var initializer = AppContainer.Container.Resolve<IInitializeService>();
			initializer.Initialize();


			Session = AppContainer.Container.Resolve<ISession>();
			App.Current.Menu = new MenuBusiness();
			// The menu shares the session resolved from the container.
			App.Current.Menu.Session = Current.Session;

			//Setup White Listed Urls
			Bridge.AddWhiteList(EnvironmentList);

			// Customer-supplied servers are whitelisted in addition to every environment in the
			// list.
			if(customerSettings.ServerWhiteList != null)
			{
				for(int i = 0; i < customerSettings.ServerWhiteList.Count; i ++)
				Bridge.AddWhiteList(customerSettings.ServerWhiteList[i]);
			}

			Bridge.AppPath = CurrentEnvironment.AppPath;
			// Applies the unauthenticated theme before any page is created.
			SetTheme(false);
			//Install Pages
			LayoutManager = AppContainer.Container.Resolve<ILayoutManager>();

			// The main layout is pushed as the root of a NavigationPage, which becomes MainPage.
			NavigationPage page = new NavigationPage();
			page.PushAsync(AppContainer.Container.Resolve<IMainLayout>() as MainLayout);
			MainPage = page;
		}

		/// <summary>
		/// Ignores an index outside the list or equal to the current environment; with two
		/// environments, index 2 returns at once. Otherwise it logs out, resolves a session, clears
		/// its ID and cookie, and points it at the new base URL. It then rewires the menu and
		/// bridge and shows a fresh sign-on view.
		/// </summary>
		public void SelectNewEnvironment(int index)
		{
			if(index < 0 || index >= EnvironmentList.Count || CurrentEnvironment == EnvironmentList[index])
			return;

			CurrentEnvironment = EnvironmentList[index];
			DependencyService.Get<DeviceSettings>().CurrentEnvironment = CurrentEnvironment.Name;

			Session.Logout();

			Session = AppContainer.Container.Resolve<ISession>();
			Session.SessionId = null;
			Session.BaseUrl = CurrentEnvironment.BaseUrl(true);
			AppContainer.Container.Resolve<IDeviceHelper>().ClearSessionCookie();

			// Reassigned so the menu uses the session resolved above, not the one that was logged
			// out.
			Menu.Session = Session;
			Bridge.AppPath = CurrentEnvironment.AppPath;
			Bridge.AddWhiteList(CurrentEnvironment);

			LayoutManager.SetupEnvironmentOverlay();
			Current.LayoutManager.LoadMainContent
			(
				new Views.SignOnView
				(
					AppContainer.Container.Resolve<ICustomerSettings>(),
					AppContainer.Container.Resolve<ILayoutManager>(),
					AppContainer.Container.Resolve<IDeviceSettings>(),
					AppContainer.Container.Resolve<IDeviceHelper>(),
					AppContainer.Container.Resolve<IDiagnosticsService>(),
					AppContainer.Container.Resolve<ISession>()
				), false
			);
			Current.LayoutManager.RefreshMenu();
		}

		/// <summary>
		/// Runs as async void, so callers cannot await it. Only the 60-second wait below, or
		/// cancelling SwapUserCompleteToken, ends the spinner.
		/// </summary>
		public async void SwapUser(ISession session, SavedUserRecord savedUser, string redirectUrl)
		{
			LayoutManager.ShowSwappingUser(Current.CustomerSettings.GetDisplayServiceName(savedUser.Service), savedUser.Name);
			// The short delay lets the swapping overlay render before the spinner is shown.
			await Task.Delay(50);
			LayoutManager.ShowSpinner();
			LayoutManager.RemoveContentPanel(LayoutManager.ContentPanelList.FirstOrDefault(p => p.ViewTarget == ViewTarget.Bottom));
			((Session)Session).ImportFromSession(session);
			DependencyService.Get<IDeviceHelper>().SetSessionCookie();
			LayoutManager.OnAuthenticationChanged(true);

			var swapToken = new CancellationTokenSource();
			_swapUserCompleteToken = swapToken;
			// Matching is case-insensitive. A null redirect, or one without a sign-on task path,
			// loads the account index instead.
			if(redirectUrl != null && (redirectUrl.ToLower().Contains("signontasks.aspx") || redirectUrl.ToLower().Contains("/signontasks/")))
			{
				Session.IsSignOnTask = true;
				// The sign-on task URL is URL-encoded because it travels as the url query value of
				// the hybrid ShowModal request.
				var signOnTaskAction = new BridgeActionTask(BridgeAction.ShowModal, new Uri("hybrid://ShowModal?url=" + WebUtility.UrlEncode(Current.Session.BaseUrl + "/SignOnTasks.aspx")));
				Current.LayoutManager.HandleBridgeRequest(signOnTaskAction);
			}
			else
			{
				Current.LayoutManager.LoadMainContent(Current.Session.BaseUrl + "/account/index", null, true);
			}
			try
			{
				// The empty catch swallows the cancellation exception, so cleanup runs whether the
				// wait times out or is cancelled.
				await Task.Delay(60000, swapToken.Token);
			}
			catch { }
			swapToken.Dispose();
			// Clears the field only if it still holds this call's token, so an overlapping later
			// swap keeps its own.
			if(_swapUserCompleteToken == swapToken)
				_swapUserCompleteToken = null;

			LayoutManager.HideSpinner();
			LayoutManager.HideSwappingUser();
		}
		protected override void OnStart()
		{
			this._Paused = false;

			AppCenterHelper.RegisterHandlers();
			AppCenterHelper.OnAppStart();

			var deviceHelper = DependencyService.Get<IDeviceHelper>();
			// Treats a missing device helper as no screen reader.
			this.UsingScreenReader = deviceHelper != null ? deviceHelper.IsScreenReaderActive : false;

		}

		/// <summary>
		/// Marks the app as paused, which also makes a running session timer stop at its next tick.
		/// </summary>
		protected override void OnSleep()
		{
			this._Paused = true;
			this._pausedDateUtc = DateTime.UtcNow;
		}

		protected override void OnResume()
		{
			this._Paused = false;
			var pausedTime = this._pausedDateUtc;
			this._pausedDateUtc = DateTime.MinValue;

			//Need to check if the screenreader is still active
			var deviceHelper = DependencyService.Get<IDeviceHelper>();
			this.UsingScreenReader = deviceHelper != null ? deviceHelper.IsScreenReaderActive : false;
			
			Current.LastSignOutByUser = false;
			// Skipped when no sleep time was recorded. Example: after sleeping 150 seconds, the
			// paused time is earlier than now minus 2 minutes, so a session timeout is raised.
			// After sleeping 60 seconds, nothing happens.
			if(pausedTime != DateTime.MinValue)
			{
				if(pausedTime < DateTime.UtcNow.AddMinutes(-ResumeTimeout))
				Current.LayoutManager.HandleBridgeRequest(new BridgeActionTask(BridgeAction.SessionTimeout));
			}
			// The layout manager may still be null here, so the call is null-conditional.
			LayoutManager?.SetOrientation(Models.DeviceOrientation.Portrait);
		}

		/// <summary>
		/// A second call while a timer runs does nothing.
		/// </summary>
		public void StartSessionTimer()
		{
			if(_timerRunning)
			return;

			_Paused = false;
			_timerRunning = true;
			int generation = ++_timerGeneration;

			// Ticks every 30 seconds. The status check runs on the thread pool, so each tick
			// returns at once and the timer keeps repeating.
			Device.StartTimer(TimeSpan.FromSeconds(30), () =>
			{
				if(generation != _timerGeneration)
					return false;
				// Clearing _timerRunning lets a later StartSessionTimer begin a new timer.
				if(_Paused)
				{
					_timerRunning = false;
					return false;
				}

				Task.Run(async () =>
				{
					var mobileResponse = await Session.CheckSessionStatus().ConfigureAwait(false);

					// A null response or any other error type is ignored.
					if(mobileResponse != null &&
					mobileResponse.ErrorType == ResponseErrorType.SessionStatus)
					{
						Current.LayoutManager.HandleBridgeRequest(new BridgeActionTask(BridgeAction.SessionTimeout));
					}
				});
				return true; // True = Repeat again, False = Stop the timer
			});

		}

		/// <summary>
		/// Does not stop the timer immediately; the running timer sees _Paused at its next tick and
		/// ends then.
		/// </summary>
		public void StopSessionTimer()
		{
			_Paused = true;
			_timerRunning = false;
		}

		/// <summary>
		/// Merges base resources, then customer resources, then base styles, then customer styles.
		/// </summary>
		public void SetTheme(bool authenticated)
		{
			ResourceDictionaryHelper.MergeResources(Resources, new ResourceDictionary().LoadFromXaml(typeof(BaseResources)));
			if(CustomerSettings != null)
			{
				ResourceDictionaryHelper.MergeResources(Resources, CustomerSettings.LoadCustomResources(this, authenticated));
				if(!authenticated)
				{
					// Before sign-on, the safe area takes the background color, which must exist
					// as a Color for this cast.
					Resources["SafeAreaColor"] = (Color)GetResourceValue("BackgroundColor");
				}
			}

			ResourceDictionaryHelper.MergeResources(Resources, new ResourceDictionary().LoadFromXaml(typeof(BaseStyles)));
			if(CustomerSettings != null)
			{
				ResourceDictionaryHelper.MergeResources(Resources, CustomerSettings.LoadCustomStyles(this, authenticated));
			}
		}

		/// <summary>
		/// Returns 600 when either page dimension is 600 or less, else 550. A 400×800 page gives
		/// 600 and 1024×768 gives 550. With no app or main page it returns 550.
		/// </summary>
		public static double GetModalWidth()
		{
			var app = (App)Application.Current;
			return app != null && app.MainPage != null && (app.MainPage.Width <= 600 || app.MainPage.Height <= 600) ? 600 : 550;
		}

		public static Style GetStyle(string styleKey)
		{
			// Returns null for a missing key; a value that is not a Style throws on the cast.
			return Current.Resources.ContainsKey(styleKey) ? (Style)Current.Resources[styleKey] : null;
		}

		public static object GetResourceValue(string resourceKey)
		{
			object resourceValue;
			return Current.Resources.TryGetValue(resourceKey, out resourceValue) ? resourceValue : null;
		}

		public static T GetResourceValue<T>(string key, T defaultValue)
		{
			// Returns defaultValue only when the key is missing; a stored value of another type
			// throws on the cast.
			return Current.Resources.ContainsKey(key) ? (T)Current.Resources[key] : defaultValue;
		}

		/// <summary>
		/// Hides Application.Current with a typed accessor; it assumes the running application is
		/// this App.
		/// </summary>
		public static App Current => (App)Application.Current;

	}
}
