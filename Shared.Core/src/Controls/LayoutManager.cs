/*
 * Hosts the whole screen in one absolute layout: a main view, content panels that slide in or show
 * as modals, a menu, and floating layers such as the spinner, shim, toasts, a user-swap cover and
 * an environment strip, each raised above the rest when shown. Requests from web content arrive as
 * bridge tasks in HandleBridgeRequest, which runs on the main thread and maps each action to
 * loading main content or a panel, pushing native pages, changing sign-in state or showing
 * dialogs. PresentedContent, the first open panel or else the main view, is the shared notion of
 * what is on screen; spinner placement, rotation rules and content-change events all read it. Menu
 * loading retries on a timer until it succeeds, and sign-in changes reset offsets, menu, theme and
 * session timer. Menu and panel display are abstract, and most loading overloads are virtual
 * hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Autofac;
using Xamarin.Forms;

using Shared.Core.Views;
using Shared.Core.Pages;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Helpers;
using Shared.Core.Services;
using Shared.Core.Interfaces;
using Shared.Core.Resources;
using Shared.Core.Extensions;

namespace Shared.Core.Controls
{
  /// <summary>
  /// Is itself the root AbsoluteLayout: every overlay it manages is added to its own Children, so
  /// stacking order is handled with RaiseChild and LowerChild on this one layout.
  /// </summary>
  public abstract class LayoutManager : AbsoluteLayout, ILayoutManager, IDisposable
  {
    #region Layout pieces
    /// <summary>
    /// Setting a different view raises PropertyChanged and then ContentChanged. The event carries
    /// PresentedContent, so while any panel is open it reports that panel rather than the new main
    /// view.
    /// </summary>
    public View MainContent
    {
      get => _mainContent;
      set
      {
        if (_mainContent != value)
        {
          _mainContent = value;
          OnPropertyChanged(nameof(MainContent));

          // PresentedContent binding
          BroadcastContentChanged();
        }
      }
    }
    View _mainContent;

    /// <summary>
    /// True only after the latest menu load succeeded; the retry timer started in HandleMenuFailed
    /// keeps running while it stays false.
    /// </summary>
    public bool MenuSuccess
    {
      get => _menuSuccess;
      set
      {
        if (_menuSuccess != value)
        {
          _menuSuccess = value;
          OnPropertyChanged(nameof(MenuSuccess));
        }
      }
    }
    bool _menuSuccess;

    /// <summary>
    /// The first open panel in list order wins when several are open. With no open panel, or with
    /// the list null (during construction, or after Dispose), it falls back to MainContent.
    /// </summary>
    internal View PresentedContent => ContentPanelList?
      .FirstOrDefault(x => x.IsOpen)
      ?? MainContent;

    internal View MenuContent;
    internal View ModalMaintenance;
    internal View SwappingUser;
    internal StackLayout ToastNotifications;
    internal View EnvironmentOverlay;
    internal View _shim;
    internal Label _MenuToggle, _BottomPanelToggle;
    /// <summary>
    /// _TopOffset and _BottomOffset are set by SetupOffsets; _TopTitleOffset is added to
    /// _TitleHeight to place the toast stack below the title.
    /// </summary>
    protected double _TopOffset, _BottomOffset, _TopTitleOffset;
    protected bool _HalfModalDisplayed;

    /// <summary>
    /// Any orientation not in the landscapes list counts as portrait.
    /// </summary>
    public bool IsPortrait => !landscapes.Contains(_currentOrientation);
    public double TopOffset => _TopOffset;
    public double BottomOffset => _BottomOffset;
    public ICommand ReloadSafeAreaCommand { get; set; }
    /// <summary>
    /// Horizontal space kept for the menu; RotateLayout starts the main view at this x and narrows
    /// it by the same amount.
    /// </summary>
    protected virtual double MenuOffset { get; set; }

    public bool IsInitialized { get; set; }
    public IReviewService _reviewService { get; set; }

    /// <summary>
    /// Holds the dimming overlay and the centered spinner as one child of this layout, so both can
    /// be placed over a target view's bounds together.
    /// </summary>
    protected readonly AbsoluteLayout _spinnerLayout = new AbsoluteLayout();
    /// <summary>
    /// The view whose bounds the spinner currently follows. Its PropertyChanged handler is detached
    /// before another target is chosen and when the spinner hides, so an old target stops moving
    /// the spinner.
    /// </summary>
    View _prevSpinnerLayout;
    readonly ContentView _spinnerOverlay;
    readonly ActivityIndicator _spinner;

    #endregion

    #region Events
    /// <summary>
    /// Set by RegisterAlertsAction and run by ShowAlerts on a thread-pool task.
    /// </summary>
    Action _showAlertsDelegate;

    /// <summary>
    /// OrientationChanging is raised from the device helper's orientation callback;
    /// OrientationChanged is raised only through BroadcastOrientationChanged.
    /// </summary>
    event EventHandler<OrientationChangeEventArgs> _orientationChanging;
    public event EventHandler<OrientationChangeEventArgs> OrientationChanging
    {
      add { _orientationChanging += value; }
      remove { _orientationChanging -= value; }
    }

    event EventHandler<OrientationChangeEventArgs> _orientationChanged;
    public event EventHandler<OrientationChangeEventArgs> OrientationChanged
    {
      add { _orientationChanged += value; }
      remove { _orientationChanged -= value; }
    }

    event EventHandler<ContentChangedEventArgs> _contentChanged;
    public event EventHandler<ContentChangedEventArgs> ContentChanged
    {
      add { _contentChanged += value; }
      remove { _contentChanged -= value; }
    }
    #endregion

    /// <summary>
    /// Every content panel this layout holds. TogglePanel, RefreshPanel and HidePanel without an
    /// explicit panel look one up by ViewTarget and take the first match.
    /// </summary>
    public List<ContentPanel> ContentPanelList { get; private set; }

    /// <summary>
    /// Set when a sign-out or session action is handled; the next ConfirmClose consumes it and
    /// closes without asking.
    /// </summary>
    public bool ProcessingTimeout { get; set; }

    #region fields and variables
    /// <summary>
    /// Read by HideMenu and ShowMenu so that the abstract ToggleMenu is only called when it moves
    /// the menu in the asked direction.
    /// </summary>
    internal bool IsMenuOpen;

    /// <summary>
    /// Durations in milliseconds, passed to FadeTo and similar animations.
    /// </summary>
    internal const uint FadeSpeed = 300;
    internal const uint NativeFadeSpeed = 800;
    internal const uint SlideSpeed = 300;

    double _prevWidth = -1;
    double _prevHeight = -1;
    protected double _TitleHeight = 60;
    /// <summary>
    /// False when an orientation event reports the same old and new value.
    /// </summary>
    bool _orientationDidChange;
    DeviceOrientation _prevOrientation;
    DeviceOrientation _currentOrientation;

    IList<DeviceOrientation> landscapes = new List<DeviceOrientation>
    {
      DeviceOrientation.Landscape,
      DeviceOrientation.LandscapeLeft,
      DeviceOrientation.LandscapeRight
    };

    /// <summary>
    /// Each ShowSpinner that actually shows the spinner stores a fresh Guid here. A pending timeout
    /// hides the spinner only if the key is still its own, so a timer from an earlier show cannot
    /// hide a spinner shown later.
    /// </summary>
    Guid _spinnerTimeoutKey;
    /// <summary>
    /// Same token scheme for the menu retry timer: a newer first failure replaces the key, and the
    /// older timer stops at its next tick.
    /// </summary>
    Guid _menuRetryKey;
    readonly IDeviceHelper _deviceHelper;
    readonly IDialogService _dialogService;
    readonly ISession _session;
    readonly INavigationService _navigationService;
    /// <summary>
    /// Serializes RotateLayout so two callers cannot interleave bounds and panel updates.
    /// </summary>
    readonly object _rotateLock = new object();
    #endregion

    #region Constructor
    /// <summary>
    /// Services are resolved before anything else because Initialize, called below, reaches
    /// _session through TryLoadMenu.
    /// </summary>
    protected LayoutManager()
    {
      _deviceHelper = AppContainer.Container.Resolve<IDeviceHelper>();
      _dialogService = AppContainer.Container.Resolve<IDialogService>();
      _session = AppContainer.Container.Resolve<ISession>();
      _navigationService = AppContainer.Container.Resolve<INavigationService>();

      // SetupOffsets is virtual, so a derived override runs here before the derived constructor
      // body has run.
      SetupOffsets(false);

      BackgroundColor = (Color)App.GetResourceValue("BackgroundColor");

      // Loading overlay
      _spinnerOverlay = new ContentView
      {
        BackgroundColor = Color.Black,
        Opacity = 0.2,
        InputTransparent = true,
        IsVisible = false,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand
      };
      _spinnerLayout.Children.Add(_spinnerOverlay,
                                  new Rectangle(.0, .0, 1, 1),
                                  AbsoluteLayoutFlags.All);

      // Spinner
      _spinner = new ActivityIndicator { Style = (Style)App.GetResourceValue("SpinnerStyle") };
      // Only the position is proportional, so the spinner is a fixed 50 by 50 box centered in the
      // layout: x = (layoutWidth - 50) * 0.5, e.g. 175 in a 400-wide layout.
      _spinnerLayout.Children.Add(_spinner,
        new Rectangle(0.5, 0.5, 50, 50),
        AbsoluteLayoutFlags.PositionProportional);

      _spinnerLayout.IsVisible = false;
      
      // Adding this child triggers OnChildAdded and so SetOrientation before ContentPanelList
      // exists; PresentedContent copes with the null list, which lets this order work.
      Children.Add(_spinnerLayout,
        new Rectangle(.0, .0, 1, 1),
        AbsoluteLayoutFlags.All);
      ContentPanelList = new List<ContentPanel>();
      SetupEvents();

      Initialize();

      // Subscribed only once the layout is built, so this handler never sees a half-built
      // instance.
      _deviceHelper.OrientationChanged += OnOrientationChanged;
    }
    #endregion

    /// <summary>
    /// Refreshes the safe area first, then records the old and new orientation before notifying
    /// subscribers, so IsPortrait already reflects the new orientation inside OrientationChanging
    /// handlers.
    /// </summary>
    void OnOrientationChanged(object sender, OrientationChangeEventArgs e)
    {
      ReloadSafeArea();
      _prevOrientation = e.OldOrientation;
      _currentOrientation = e.NewOrientation;
      _orientationDidChange = _prevOrientation != _currentOrientation;
      BroadcastOrientationChanging(e);
    }

    /// <summary>
    /// Returns true without a prompt in two cases. One is when a sign-out has just set
    /// ProcessingTimeout; the flag is cleared, so only one close skips the prompt. The other is
    /// when canClose is true. Otherwise the user is asked to confirm losing changes.
    /// </summary>
    protected async Task<bool> ConfirmClose(bool canClose = false)
    {
      // Close timeout alert already visible
      if (ProcessingTimeout)
      {
        ProcessingTimeout = false;
        return true;
      }
      if (canClose)
        return true;

      return await _dialogService.DisplayAlert(string.Empty, Strings.ChangesLossConfirmation, "Confirm", "Cancel");
    }

    void SetupEvents()
    {
      ChildrenReordered += OnChildrenReordered;
    }

    /// <summary>
    /// Any change to the child set re-checks rotation: SetOrientation with force false pushes the
    /// device back to portrait when the presented content cannot rotate.
    /// </summary>
    protected virtual void OnChildrenReordered(object sender, EventArgs e)
    {
      SetOrientation(DeviceOrientation.Portrait, false);
    }

    /// <summary>
    /// Adding overlays such as toasts, the shim or the swap cover also runs this check.
    /// </summary>
    protected override void OnChildAdded(Element child)
    {
      base.OnChildAdded(child);
      SetOrientation(DeviceOrientation.Portrait, false);
    }

    protected override void OnChildRemoved(Element child)
    {
      base.OnChildRemoved(child);
      SetOrientation(DeviceOrientation.Portrait, false);
    }

    /// <summary>
    /// MenuSuccess &amp;= isRetry clears the flag on a first failure and leaves it alone on a
    /// retry. An authenticated failure signs the user out, then calls itself once with defaults to
    /// start the retry timer, then alerts. An unauthenticated first failure starts a 30-second
    /// timer that calls TryLoadMenu as a retry. A failing retry reaches neither branch, so no
    /// second timer starts and the existing one keeps ticking.
    /// </summary>
    protected async Task HandleMenuFailed(bool isAuthenticated = false, bool isRetry = false)
    {
      MenuSuccess &= isRetry;

      if (isAuthenticated)
      {
        HandleBridgeRequest(new BridgeActionTask(BridgeAction.Logout), null);
        await HandleMenuFailed();
        await _dialogService.DisplayAlert("", "Signon Failed. Unable to retrieve the menu from the server.", "OK");
      }
      else if (!isRetry)
      {
        Guid key = Guid.NewGuid();
        _menuRetryKey = key;
        Device.StartTimer(TimeSpan.FromSeconds(30), () =>
        {
          if (key != _menuRetryKey)
            return false;
          TryLoadMenu(isRetry: true);

          // TryLoadMenu only queues its work, so this reads MenuSuccess as left by earlier
          // attempts. The timer stops on the tick after a retry succeeds, and that last tick still
          // queues one more load.
          return !MenuSuccess;
        });
      }
    }

    /// <summary>
    /// The work runs on the main thread. RefreshMenu is called before the load and, on success,
    /// again after it, so the menu can redraw. Failures during a sign-on task are left alone; any
    /// other failure goes to HandleMenuFailed, which chooses between logout and retry.
    /// </summary>
    public void TryLoadMenu(bool isAuthenticated = false, bool isRetry = false)
    {
      Device.BeginInvokeOnMainThread(async () =>
      {
        RefreshMenu();
        if ((await App.Current.Menu.LoadMenu()).HasError)
        {
          if (!_session.IsSignOnTask)
          {
            await HandleMenuFailed(isAuthenticated, isRetry);
            MenuSuccess = false;
            // A first failure leaves MenuSuccess false as it was, so the screens are told here.
            OnPropertyChanged(nameof(MenuSuccess));
          }
        }
        else
        {
          RefreshMenu();
          MenuSuccess = true;
        }
      });
    }
    /// <summary>
    /// Called from the constructor, so the first menu load is queued as soon as the layout exists.
    /// </summary>
    protected void Initialize()
    {
      TryLoadMenu();
    }
    #region Public Methods
    /// <summary>
    /// Virtual so a derived layout can supply device safe-area margins; the top offset applies only
    /// when authenticated, while the bottom offset always applies.
    /// </summary>
    protected virtual void SetupOffsets(bool isAuthenticated)
    {
      var safeMargins = new Thickness();
      _TopOffset = isAuthenticated ? safeMargins.Top : 0;
      _BottomOffset = safeMargins.Bottom;
    }
    /// <summary>
    /// Runs the bound command only when one is set and reports it can execute; called on
    /// orientation changes and before main content loads.
    /// </summary>
    protected void ReloadSafeArea()
    {
      if (ReloadSafeAreaCommand != null && ReloadSafeAreaCommand.CanExecute(null))
      {
        ReloadSafeAreaCommand.Execute(null);
      }
    }
    public abstract void ToggleMenu();
    public abstract void InitializeContent();
    public abstract void InitializeContent(View content);
    public abstract void ShowPanel(ViewTarget target, ContentPanel targetPanel = null);
    /// <summary>
    /// Both guard on IsMenuOpen, so repeated calls leave the menu where it is instead of flipping
    /// it back.
    /// </summary>
    public void HideMenu()
    {
      if (IsMenuOpen)
        ToggleMenu();
    }
    public void ShowMenu()
    {
      if (!IsMenuOpen)
        ToggleMenu();
    }
    /// <summary>
    /// MenuContent must be a MenuView here; any other type makes the cast throw
    /// InvalidCastException, and a null MenuContent ends in NullReferenceException.
    /// </summary>
    public void MenuUpdateSwapUser(bool loadList)
    {
      ((MenuView)MenuContent).UpdateSwapUser(loadList);
    }
    public virtual void RefreshMenu()
    {

    }
    /// <summary>
    /// The delegate runs on a thread-pool task, so any UI work inside it has to be sent to the main
    /// thread. Because the method is async void, callers cannot await it or catch its exceptions.
    /// </summary>
    public virtual async void ShowAlerts()
    {
      var alertsTask = new Task(() => _showAlertsDelegate?.Invoke());
      alertsTask.Start();
      await alertsTask;
    }

    /// <summary>
    /// Ignored until IsInitialized is set. The main view gets absolute bounds beside the menu: with
    /// Width 400 and MenuOffset 80 it sits at x 80 and is 320 wide. Open modal panels are resized,
    /// open side and top overlays are closed, and full modals are left as they are. Errors go to
    /// AppCenter rather than to the caller.
    /// </summary>
    public virtual void RotateLayout()
    {
      if (!IsInitialized)
        return;

      try
      {
        lock (_rotateLock)
        {
          // Main Content container
          AbsoluteLayout.SetLayoutBounds(MainContent, new Rectangle(MenuOffset, 0, Width - MenuOffset, Height));
          AbsoluteLayout.SetLayoutFlags(MainContent, AbsoluteLayoutFlags.None);

          var modalWidth = App.GetModalWidth();
          // Fix or close some overlays
          foreach (var panel in ContentPanelList.Where(p => p.IsOpen && p.ViewTarget != ViewTarget.FullModal))
          {
            if (panel.ViewTarget == ViewTarget.Modal)
            {
              // A modal wider than the layout is clamped to the layout width; otherwise it takes
              // the app's modal width. For example, a 500-wide modal in a 400-wide layout becomes
              // 400 wide.
              var w = panel.Width > Width ? Width : modalWidth;
              panel.WidthRequest = panel.Width > Width ? Width : modalWidth;
              if (panel.Content != null)
                panel.Content.WidthRequest = panel.Width > Width ? Width : modalWidth;
              panel.Layout(new Rectangle(0.5, 0, w, 1));
            }
            else
            {
              panel.Close();
            }
          }

          // Makes the AbsoluteLayout measure again with the new bounds.
          InvalidateLayout();
        }
      }
      catch (Exception e)
      {
        AppCenterHelper.TrackError(e);
      }
    }

    protected void BroadcastOrientationChanging(OrientationChangeEventArgs e)
    {
      _orientationChanging?.Invoke(this, e);
    }

    protected void BroadcastOrientationChanged(OrientationChangeEventArgs e)
    {
      _orientationChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Sends the presented view together with the navigation object ExtractINavigationObject finds
    /// in it, so listeners see what is on top rather than only MainContent.
    /// </summary>
    protected void BroadcastContentChanged()
    {
      _contentChanged?.Invoke(this, new ContentChangedEventArgs
      {
        View = PresentedContent,
        INavigationObject = ExtractINavigationObject(PresentedContent)
      });
    }

    /// <summary>
    /// Without force, the device is pushed back to portrait only when it is not already portrait
    /// and the presented content disallows rotation; the orientation argument is ignored then. With
    /// force, the given orientation is applied as is.
    /// </summary>
    public void SetOrientation(DeviceOrientation orientation = DeviceOrientation.Portrait, bool force = false)
    {
      if (!force && !CanRotate() && _currentOrientation != DeviceOrientation.Portrait)
        _deviceHelper.ForceOrientation(DeviceOrientation.Portrait);
      if (force)
        _deviceHelper.ForceOrientation(orientation);
    }

    /// <summary>
    /// Non-phone devices may always rotate. On a phone the view needs a navigation object that
    /// allows rotation, so plain views without one stay portrait.
    /// </summary>
    public bool CanRotate(View view = null)
    {
      view = view ?? PresentedContent;
      INavigationObject iNav = ExtractINavigationObject(view);
      // Tab/desktop can also use this, since most apps are generic, but
      // specific phones need this functionality
      return !IsPhone || (iNav != null && iNav.CanRotate);
    }

    /// <summary>
    /// Keeps the spinner over its target as the target moves or resizes, by copying the target's
    /// Bounds whenever a geometry property changes.
    /// </summary>
    private void OnSpinnerTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var view = sender as View;
      if (e.PropertyName == "Bounds" || e.PropertyName == "X" || e.PropertyName == "Y" || e.PropertyName == "Width" || e.PropertyName == "Height")
      {
        AbsoluteLayout.SetLayoutBounds(_spinnerLayout, view.Bounds);
      }
    }

    /// <summary>
    /// Overrides all the content (Main, Menu, or Content Panels) and replaces
    /// it with a spinner while any network action is happening. If nothing
    /// is returned within <paramref name="timeout"/> seconds, the spinner
    /// will automatically be hidden. The spinner can also be hidden manually
    /// by the <see cref="HideSpinner"/> method.
    /// </summary>
    public void ShowSpinner(View view = null, bool hasOverlay = false, int timeout = 15)
    {
      // Queued on the main thread. A spinner that is already running makes the call a no-op, so
      // the target, overlay and timeout from the first call stay in place.
      Device.BeginInvokeOnMainThread(() =>
      {
        if (_spinner.IsRunning)
          return;

        if (_prevSpinnerLayout != null)
        {
          _prevSpinnerLayout.PropertyChanged -= OnSpinnerTargetPropertyChanged;
          _prevSpinnerLayout = null;
        }

        // These defaults cover the whole layout proportionally when no target view is found.
        var bounds = new Rectangle(0, 0, 1, 1);
        View spinnerTarget = null;
        AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.All;
        if (view != null)
        {
          spinnerTarget = view;
        }
        else if (PresentedContent != null)
        {
          var masterDetail = spinnerTarget as MasterDetailView;
          if (masterDetail != null)
            spinnerTarget = masterDetail.PresentedView as View;
          else
            spinnerTarget = PresentedContent;
        }
        if (spinnerTarget != null)
        {
          // The target's current Bounds are used as absolute bounds, hence flags None; the
          // subscription below keeps them up to date.
          bounds = spinnerTarget.Bounds;
          flags = AbsoluteLayoutFlags.None;
          _prevSpinnerLayout = spinnerTarget;
          spinnerTarget.PropertyChanged += OnSpinnerTargetPropertyChanged;
        }
        AbsoluteLayout.SetLayoutBounds(_spinnerLayout, bounds);
        AbsoluteLayout.SetLayoutFlags(_spinnerLayout, flags);
        _spinner.IsRunning = true;

        _spinnerOverlay.IsVisible = hasOverlay;
        _spinnerLayout.IsVisible = true;
        // Raising puts the spinner above every other child, including overlays added after it.
        RaiseChild(_spinnerLayout);

        var key = Guid.NewGuid();
        _spinnerTimeoutKey = key;
        // A timeout of zero or less leaves the spinner up until HideSpinner is called. Returning
        // false makes the timer fire only once.
        if (timeout > 0)
          Device.StartTimer(TimeSpan.FromSeconds(timeout), () =>
          {
            if (_spinnerTimeoutKey == key)
            {
              HideSpinner();
            }
            return false;
          });
      });
    }
    /// <summary>
    /// Hides the spinner that was made visible using the <see cref="ShowSpinner"/> method.
    /// </summary>
    public void HideSpinner()
    {
      // Does nothing when the spinner isn't running. The layer is lowered beneath the other
      // children and hidden, and the target's handler is detached so later geometry changes no
      // longer move it.
      Device.BeginInvokeOnMainThread(() =>
      {
        if (!_spinner.IsRunning)
          return;

        LowerChild(_spinnerLayout);
        _spinnerLayout.IsVisible = false;
        _spinner.IsRunning = false;

        if (_prevSpinnerLayout != null)
        {
          _prevSpinnerLayout.PropertyChanged -= OnSpinnerTargetPropertyChanged;
          _prevSpinnerLayout = null;
        }
      });
    }

    /// <summary>
    /// Pushes a native page; a CameraPage also gets a Completed handler that pops it again.
    /// </summary>
    public virtual async Task LoadContentPanel(Page page, bool animated = false)
    {
      // A camera page closes itself once its image is taken.
      if (page is CameraPage cameraPage)
        cameraPage.Completed += OnCameraPageCompleted;
      await _navigationService.PushAsync(page, animated);
    }

    public virtual void LoadContentPanel(View content, ViewTarget target, AnimationType animation)
    {

    }

    public virtual void LoadContentPanel(string url, ViewTarget target, AnimationType animation, BridgeActionTask task)
    {

    }
    /// <summary>
    /// Virtual; the base only refreshes the safe area, so overrides that call base get current
    /// margins.
    /// </summary>
    public virtual void LoadMainContent(string url, BridgeActionTask task, bool isAuthenticated)
    {
      ReloadSafeArea();
    }
    public virtual void LoadMainContent(View content, bool isAuthenticated)
    {
      ReloadSafeArea();
    }

    /// <summary>
    /// Builds a full-screen cover with the logo and a message and raises it above everything; a
    /// null classService shows as empty text.
    /// </summary>
    public void ShowSwappingUser(string classService, string user)
    {
      AbsoluteLayout swappingUser = new AbsoluteLayout
      {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand,
        BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent)
      };

      var swappingContent = new StackLayout
      {
        BackgroundColor = Color.Transparent,
        Spacing = 30,
        HorizontalOptions = LayoutOptions.Center,
        VerticalOptions = LayoutOptions.Start,
        Children =
        {
          new Image
          {
            Source = ImageSource.FromFile("CustomerLogo.png"),
            HorizontalOptions = LayoutOptions.Center,
            WidthRequest = 260,
            HeightRequest = 34
          },
          new Label
          {
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 20.0,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "Swapping to user " + user + "\nin " + (classService ?? ""),
            TextColor = App.GetResourceValue("NeutralColor", Color.Black)
          }
        }
      };

      // All four values are proportional: full width, half height, y placed at 0.3 of the free
      // space. In an 800-high layout the block is 400 high at y (800 - 400) * 0.3 = 120.
      swappingUser.Children.Add(swappingContent,
        new Rectangle(0, 0.3, 1, .5),
        AbsoluteLayoutFlags.All);

      Children.Add(swappingUser,
        new Rectangle(0, 0, 1, 1),
        AbsoluteLayoutFlags.All);
      RaiseChild(swappingUser);

      SwappingUser = swappingUser;
    }
    /// <summary>
    /// Lowers and removes the cover, then forgets it, so a second call does nothing.
    /// </summary>
    public void HideSwappingUser()
    {
      if (SwappingUser != null)
      {
        LowerChild(SwappingUser);
        Children.Remove(SwappingUser);
        SwappingUser = null;
      }
    }
    /// <summary>
    /// Created once on first use and reused. Each show restarts from transparent and fades to half
    /// opacity over FadeSpeed without waiting for the fade.
    /// </summary>
    public void ShowShim()
    {
      if (_shim == null)
      {
        _shim = new BoxView
        {
          BackgroundColor = Color.Black,
          Opacity = 0,
          IsVisible = false
        };
        Children.Add(_shim,
          new Rectangle(0, 0, 1, 1),
          AbsoluteLayoutFlags.All);
      }
      _shim.Opacity = 0;
      _shim.IsVisible = true;
      RaiseChild(_shim);
      _shim.FadeTo(0.5, FadeSpeed, Easing.Linear);
    }
    /// <summary>
    /// Fades out only if some opacity remains, then hides and lowers the shim; as async void it
    /// cannot be awaited by callers.
    /// </summary>
    public async void HideShim()
    {
      if (_shim == null)
        return;
      if(_shim.Opacity > 0)
        await _shim.FadeTo(0, FadeSpeed, Easing.Linear);
      _shim.IsVisible = false;
      LowerChild(_shim);
    }

    /// <summary>
    /// A null tuple, or a response with HasError, switches to the urgent style and replaces the
    /// caller's message. The server messages are used, joined by CRLF, or a generic failure text
    /// when there are none. The item, or its default when the tuple is null, goes to
    /// preToastCallback before the toast shows. It goes to postToastCallback when DisplayToast's
    /// timer closes the toast.
    /// </summary>
    public void HandleActionedItemResponseToast<TItem>(string message, Tuple<MobileResponse, TItem> modified, Action<TItem> preToastCallback = null, Action<TItem> postToastCallback = null)
    {
      MobileResponse response = modified?.Item1;
      TItem newItem = modified != null ? modified.Item2 : default(TItem);

      string mode = "info";
      if (response == null || response.HasError)
      {
        mode = "urgent";
        message = response?.Messages != null
            ? string.Join("\r\n", response.Messages.Select(x => x.Message).ToList())
            : "Your request failed.";
      }

      if (preToastCallback != null)
        preToastCallback(newItem);

      DisplayToast(mode, message, () =>
      {
        postToastCallback?.Invoke(newItem);
      });
    }

    /// <summary>
    /// The one-second timer counts 5 down to 0 on its first five ticks and closes on the sixth, so
    /// the toast and callback end after about six seconds. The toast also has its own 5000 ms
    /// remove timer, started in AddToastAlert.
    /// </summary>
    public void DisplayToast(string style, string message, Action callback = null)
    {
      int seconds = 5;
      var toast = AddToastAlert(style, message);
      Device.StartTimer(TimeSpan.FromSeconds(1), () =>
      {
        if (seconds <= 0)
        {
          toast?.Close();
          callback?.Invoke();
          return false;
        }
        seconds--;
        return true;
      });
    }

    /// <summary>
    /// Skips null entries and blank messages; each remaining message becomes its own toast, with
    /// its Type as the style.
    /// </summary>
    public void AddToastAlerts(List<EventMessage> messageList)
    {
      if (messageList == null)
        return;

      for (int i = 0; i < messageList.Count; i++)
      {
        if (messageList[i] != null && !string.IsNullOrWhiteSpace(messageList[i].Message))
        {
          AddToastAlert(messageList[i].Type, messageList[i].Message);
        }
      }
    }

    /// <summary>
    /// Returns null only when both style and message are null. The toast stack is reused while it
    /// still holds toasts. An empty stack that is still attached is removed and a fresh one is
    /// added, which also picks up the current Width.
    /// </summary>
    public ToastNotificationView AddToastAlert(string style, string message)
    {
      if (style == null && message == null)
        return null;

      if (ToastNotifications?.Parent != null &&
          !ToastNotifications.Children.Any())
      {
        Children.Remove(ToastNotifications);
        ToastNotifications = null;
      }

      if (ToastNotifications == null)
      {

        ToastNotifications = new StackLayout
        {
          BackgroundColor = Color.Transparent,
          Spacing = 5,
          WidthRequest = Width,
          HorizontalOptions = LayoutOptions.FillAndExpand
        };
        Children.Add(ToastNotifications);
      }

      // Clear out old panel margin
      double margin = 0;
      // Puts the stack under the title: with _TitleHeight 60 and _TopTitleOffset 20, the stack
      // starts 80 down.
      ToastNotifications.Margin = new Thickness(
        margin,
        _TitleHeight + _TopTitleOffset,
        margin,
        .0);
      RaiseChild(ToastNotifications);

      // The toast gets the stack it lives in and starts its own 5000 ms remove timer, then fades
      // in from zero opacity.
      var toast = new ToastNotificationView(ToastNotifications, style, message)
      {
        Padding = new Thickness(5, 10, 5, 10),
        Opacity = 0
      };
      toast.StartRemoveTimer(5000);
      ToastNotifications.Children.Add(toast);
      ToastNotifications.IsVisible = true;
      toast.FadeTo(1, FadeSpeed);
      return toast;
    }

    /// <summary>
    /// Does nothing without a current environment. An existing strip is recolored when the
    /// environment still asks for it and removed otherwise; when there is no strip, one is created.
    /// In every case the floating layers are raised again afterwards.
    /// </summary>
    public void SetupEnvironmentOverlay()
    {
      EnvironmentDefinition environment = App.Current.CurrentEnvironment;
      if (environment == null)
        return;
      if (EnvironmentOverlay != null)
      {
        if (environment.DisplayOverlay)
          EnvironmentOverlay.BackgroundColor = environment.OverlayColor;
        else
        {
          Children.Remove(EnvironmentOverlay);
          EnvironmentOverlay = null;
        }
      }
      else
      {
        EnvironmentOverlay = new Frame()
        {
          BackgroundColor = environment.OverlayColor,
          HorizontalOptions = LayoutOptions.FillAndExpand,
          VerticalOptions = LayoutOptions.Start,
          HeightRequest = 3,
          Opacity = .75,
          HasShadow = false
        };
        
        // X and width are proportional, y and height are absolute. In a 400-wide layout this gives
        // a strip 200 wide at x (400 - 200) * 0.5 = 100, 3 high, starting at _TopOffset.
        Children.Add(EnvironmentOverlay,
          new Rectangle(.5, _TopOffset, .5, 3),
          AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.WidthProportional);
        AutomationProperties.SetIsInAccessibleTree(EnvironmentOverlay, false);
      }

      ShowEnvironmentOverlay();
    }

    /// <summary>
    /// Each RaiseChild moves a view to the top, so the call order sets the final stacking. From top
    /// down: environment strip, toasts, swap cover (skipped during sign-on), bottom panel toggle,
    /// menu toggle.
    /// </summary>
    public virtual void ShowEnvironmentOverlay()
    {
      if (_MenuToggle != null) RaiseChild(_MenuToggle);
      if (_BottomPanelToggle != null) RaiseChild(_BottomPanelToggle);
      if (SwappingUser != null && !_session.IsSignOnTask) RaiseChild(SwappingUser);
      if (ToastNotifications != null && ToastNotifications.Children.Count > 0) RaiseChild(ToastNotifications);
      if (EnvironmentOverlay != null) RaiseChild(EnvironmentOverlay);
    }
    /// <summary>
    /// Drops references to content and the panel list; afterwards PresentedContent falls back to
    /// MainContent, which is itself null.
    /// </summary>
    public virtual void Dispose()
    {
      if (_showAlertsDelegate != null)
        _showAlertsDelegate = null;

      MainContent = null;
      ContentPanelList = null;
      MenuContent = null;
      ModalMaintenance = null;
    }

    /// <summary>
    /// Replaces any earlier delegate; only one alerts action is kept.
    /// </summary>
    public void RegisterAlertsAction(Action alertsAction)
    {
      _showAlertsDelegate = alertsAction;
    }

    /// <summary>
    /// Toggle specified overlay
    /// </summary>
    public void TogglePanel(ViewTarget target)
    {
      // Closes the first panel of that target if it is open and otherwise hands it to ShowPanel;
      // when there is no such panel, nothing happens.
      ContentPanel panel = ContentPanelList
                          .FirstOrDefault((p) => p.ViewTarget == target);

      if (panel == null)
        return;
      if (panel.IsOpen)
        panel.Close();
      else
        ShowPanel(target, panel);
    }
    /// <summary>
    /// Refresh specified overlay
    /// </summary>
    public void RefreshPanel(ViewTarget target)
    {
      // Only web views reload. The menu target is ignored, and main reloads only when MainContent
      // is a HybridWebView. Other targets reload the first matching panel's content. Any exception
      // is swallowed.
      try
      {
        switch (target)
        {
          case ViewTarget.Menu:
            break;
          case ViewTarget.Main:
            if (MainContent is HybridWebView)
              (MainContent as HybridWebView).Refresh();
            break;
          default:
            ContentPanel panel = ContentPanelList
                      .FirstOrDefault((p) => p.ViewTarget == target);
            if (panel == null)
              break;
            if (panel.Content is HybridWebView)
              (panel.Content as HybridWebView).Refresh();

            break;
        }
      }
      catch { }
    }

    /// <summary>
    /// Follows the wrapping that AddContentWithHeader builds. For a ContentPanel, only the children
    /// of its Grid content are searched for the first INavigationObject. For other views, the view
    /// itself is checked first, then its Grid children. Returns null when nothing matches,
    /// including a null view while nothing is presented.
    /// </summary>
    protected INavigationObject ExtractINavigationObject(View view = null)
    {
      view = view ?? PresentedContent;
      if (view == null)
        return null;
      if (view is ContentPanel)
      {
        if ((view as ContentPanel).Content is Grid)
        {
          var theView = ((view as ContentPanel).Content as Grid).Children.FirstOrDefault(x => x is INavigationObject);
          if (theView != null)
            return theView as INavigationObject;
        }
      }
      else
      {
        if (view is INavigationObject)
          return view as INavigationObject;

        if (view is Grid)
        {
          var theView = (view as Grid).Children.FirstOrDefault(x => x is INavigationObject);
          if (theView != null)
            return theView as INavigationObject;
        }
      }
      return null;
    }

    /// <summary>
    /// An explicit panel takes precedence over the lookup by target; a missing panel is ignored.
    /// </summary>
    public void HidePanel(ViewTarget target, ContentPanel targetPanel = null)
    {
      ContentPanel panel = targetPanel ?? ContentPanelList
                          .FirstOrDefault((p) => p.ViewTarget == target);
      if (panel != null)
        panel.Close();

      _HalfModalDisplayed = true;
    }
    /// <summary>
    /// Master-detail content has its own header, so none is built. Modal targets get a
    /// ModalHeaderView whose title is read once. Other targets get a NavigationHeaderView whose
    /// title is bound, so later Title changes on the navigation object show up. Both back commands
    /// hide the first panel of the same target.
    /// </summary>
    protected ContentView GetNavigationHeader(View content, ViewTarget target, bool hasMenu = true)
    {
      // MD Header is implemented in the container, not the user content
      bool isMasterDetail = content is MasterDetailView;
      if (isMasterDetail)
        return null;

      // It is an overlay that is modal, or it is a full screen modal
      bool isModal = (target == ViewTarget.Modal || target == ViewTarget.FullModal);
      // Both checks test the same targets, so in the overlay branch below the header is always
      // visible and offsetTop is _TopOffset.
      bool navHeaderVisibility = target != ViewTarget.Modal && target != ViewTarget.FullModal;


      // How far down we should start placing elements so we don't overlap the
      // offline indicator, if applicable
      var offsetTop = navHeaderVisibility ? _TopOffset : .0;

      if (isModal)
      {
        // Modal header
        return new ModalHeaderView
        {
          Title = ExtractINavigationObject(content)?.Title,
          BackCommand = new Command(() =>
                                    {
                                      HidePanel(target);
                                    })
        };
      }

      // Overlay header
      var header = new NavigationHeaderView
      {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand,
        Margin = new Thickness(.0, offsetTop, .0, .0),
        IsVisible = navHeaderVisibility,
        IsMenuVisible = hasMenu,
        Title = null,
        MenuCommand = new Command(ShowMenu),
        BackCommand = new Command(() =>
                                  {
                                    HidePanel(target);
                                  }),
      };
      header.SetBinding(NavigationHeaderView.TitleProperty, new Binding
      {
        Source = ExtractINavigationObject(content),
        Path = "Title"
      });
      return header;
    }
    /// <summary>
    /// Wraps content in a two-row grid and returns the grid: the header goes in the auto-sized row
    /// 0 and the content fills row 1. Master-detail content is returned unwrapped. The content's
    /// margin and layout options are overwritten so it fills its row.
    /// </summary>
    protected View AddContentWithHeader(View content, ViewTarget target, bool hasMenu = false, bool isMainContent = false)
    {
      // MD Header is implemented in the container, not the user content
      bool isMasterDetail = content is MasterDetailView;
      if (isMasterDetail)
        return content;

      // How far down we should start placing elements so we don't overlap the
      // offline indicator, if applicable
      var topOffset = isMainContent ? _TopOffset : .0;

      ContentView header = GetNavigationHeader(content, target, hasMenu);
      Grid container = new Grid
      {
        BackgroundColor = (Color)App.GetResourceValue("BackgroundColor"),
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.FillAndExpand,
        RowSpacing = 0,
        ColumnSpacing = 0,
        RowDefinitions = new RowDefinitionCollection()
        {
          new RowDefinition { Height = GridLength.Auto },
          new RowDefinition { Height = GridLength.Star }
        }
      };

      content.Margin = new Thickness(.0, .0, .0, .0);
      content.HorizontalOptions = LayoutOptions.FillAndExpand;
      content.VerticalOptions = LayoutOptions.FillAndExpand;

      if (header != null)
      {
        // Replaces the margin GetNavigationHeader set: only main content keeps _TopOffset, and
        // panel headers start at 0.
        header.Margin = new Thickness(.0, topOffset, .0, .0);
        container.Children.Add(header);
        Grid.SetRow(header, 0);
      }
      container.Children.Add(content);

      Grid.SetRow(content, 1);
      return container;
    }

    /// <summary>
    /// Panels without content are left in place. Content whose exact type is HybridWebView is
    /// disposed. The content is detached before the panel leaves the list and the children, and the
    /// panel is disposed last.
    /// </summary>
    public void RemoveContentPanel(ContentPanel contentPanel)
    {
      if (contentPanel == null || contentPanel.Content == null)
        return;

      if (contentPanel.Content.GetType() == typeof(HybridWebView))
        ((HybridWebView)contentPanel.Content).Dispose();

      contentPanel.Content = null;

      ContentPanelList.Remove(contentPanel);
      Children.Remove(contentPanel);

      contentPanel.Dispose();
    }

    #region Camera
    /// <summary>
    /// Unsubscribes first so the handler runs once per push, then pops the page on the main thread.
    /// </summary>
    void OnCameraPageCompleted(object sender, CheckImageCapturedEventArgs e)
    {
      var cameraPage = (CameraPage)sender;
      cameraPage.Completed -= OnCameraPageCompleted;
      Device.BeginInvokeOnMainThread(async () => await cameraPage.Navigation.PopAsync());
    }
    #endregion

    #region Review App

    /// <summary>
    /// Requires _reviewService to be set; the prompt runs on the main thread.
    /// </summary>
    public void ReviewApp(bool skipInitial = false)
    {
      Device.BeginInvokeOnMainThread(async () =>
      {
        await _reviewService.DisplayAsync(skipInitial);
      });
    }

    /// <summary>
    /// Both parameter values are compared lower-cased, so Deposit and TRUE match. Only a successful
    /// deposit or transfer leads to a review prompt.
    /// </summary>
    void ProcessActionComplete(BridgeActionTask task)
    {
      var action = task?.Parameters?.Get("Action")?.ToLower();
      if (action == null)
      {
        return;
      }

      var success = task?.Parameters?.Get("Success")?.ToLower() == "true";
      if (action == "deposit" || action == "transfer")
      {
        if (success)
        {
          ReviewApp();
        }
      }
    }

    #endregion

    #region Handling of Bridge requests
    /// <summary>
    /// All handling is queued on the main thread and the method returns at once; exceptions inside
    /// are reported to AppCenter rather than thrown to the caller. A native override view is looked
    /// up first, from NativeContent when set or else from a url parameter, and several cases below
    /// load that view instead of the url.
    /// </summary>
    public void HandleBridgeRequest(BridgeActionTask bridgeActionTask, HybridWebView caller = null, Action<object> callback = null)
    {
      Device.BeginInvokeOnMainThread(async () =>
      {
        try
        {
          View view = null;

          if (bridgeActionTask.NativeContent != BridgeAction.NoAction)
          {
            view = GetNativeOverride(bridgeActionTask.NativeContent);
          }
          else if (bridgeActionTask.Parameters.Count > 0)
          {
            if (bridgeActionTask.Parameters.ContainsKey("url"))
            {
              view = GetNativeOverride(bridgeActionTask.Parameters["url"]);
            }
          }

          // Cases end with return or break alike; nothing follows the switch.
          switch (bridgeActionTask.Action)
          {
            case BridgeAction.DailySummary:
              // Marks the session signed in before showing the native daily summary as main
              // content.
              OnAuthenticationChanged(true);
              LoadMainContent(GetNativeOverride(BridgeAction.DailySummary), true);
              return;
            case BridgeAction.StartSpinner:
              ShowSpinner();
              return;
            case BridgeAction.StopSpinner:
              HideSpinner();
              return;
            case BridgeAction.HideMenu:
              HideMenu();
              return;
            case BridgeAction.ShowMenu:
            case BridgeAction.ToggleMenu:
              ToggleMenu();
              return;

            case BridgeAction.ShowOkDialog:
              var message = bridgeActionTask.Parameters["message"];
              var title = bridgeActionTask.Parameters["title"];
              await App.Current.MainPage.DisplayAlert(title, message, "OK");
              return;

            // A missing style parameter leaves style null; AddToastAlert still shows the toast as
            // long as the message is not null as well.
            case BridgeAction.ShowToast:
              var messageStr = bridgeActionTask.Parameters["msg"];
              var style = (string)null;
              if (bridgeActionTask.Parameters.ContainsKey("style"))
              {
                style = bridgeActionTask.Parameters["style"];
              }
              AddToastAlert(style, messageStr);
              return;
            case BridgeAction.LoadContentMain:
              // Loading content before regular menu will cause it to stay half open
              HideMenu();

              // Clear check images if the call is to deposit summary...
              var url = bridgeActionTask.Parameters.Count > 0 ? bridgeActionTask.Parameters["url"] : null;
              // A url containing deposit, in any letter case, clears the stored check images
              // before loading.
              if (url != null && url.ToLower().Contains("deposit"))
                _session.MobileDepositInfo.ClearCheckImages();

              if (view != null)
                LoadMainContent(view, true);
              else
                LoadMainContent(url, bridgeActionTask, true);

              return;
            case BridgeAction.LoadContentTarget:
            case BridgeAction.ToggleContent:
              // The caller's LayoutPanel name lets a target written as self resolve to the calling
              // panel's own target.
              LoadTargetPanel(bridgeActionTask, caller.LayoutPanel);
              return;
            case BridgeAction.HideModal:
              HidePanel(ViewTarget.Modal);
              // During a sign-on task, closing the modal turns into a logout: the same task is
              // dispatched again with its action changed, which queues a second pass.
              if (_session.IsSignOnTask)
              {
                // Bring up a sign-in modal
                bridgeActionTask.Action = BridgeAction.Logout;
                HandleBridgeRequest(bridgeActionTask, caller);
              }

              return;
            case BridgeAction.ShowModal:
              // The native view is preferred; otherwise the url parameter is unescaped before
              // loading.
              if (view != null)
                LoadContentPanel(view, ViewTarget.Modal, AnimationType.Overlay);
              else
                LoadContentPanel(Uri.UnescapeDataString(bridgeActionTask.Parameters["url"]), ViewTarget.Modal, AnimationType.Overlay, bridgeActionTask);
              return;

            case BridgeAction.HideFullModal:
              HidePanel(ViewTarget.FullModal);
              if (_session.IsSignOnTask)
              {
                // Bring up a sign-in modal
                bridgeActionTask.Action = BridgeAction.Logout;
                HandleBridgeRequest(bridgeActionTask, caller);
              }
              return;
            case BridgeAction.ShowFullModal:
              if (view != null)
                LoadContentPanel(view, ViewTarget.FullModal, AnimationType.Overlay);
              else
                LoadContentPanel(Uri.UnescapeDataString(bridgeActionTask.Parameters["url"]), ViewTarget.FullModal, AnimationType.Overlay, bridgeActionTask);
              return;
            // Leaving for backward compatibility until tablet and web are updated
            case BridgeAction.TakePhoto:
              _session.MobileDepositInfo.CallingWebView = caller;
              // Only an id of exactly photoBack selects the back face; any other id, including
              // other casing, means front.
              _session.MobileDepositInfo.IsFront = bridgeActionTask.Parameters["id"] == "photoBack"
                ? false
                : true;
              var cameraCapture = new CameraPage
              {
                IsLegacy = true,
                Face = _session.MobileDepositInfo.IsFront ? ImageFace.Front : ImageFace.Back
              };
              await _navigationService.PushAsync(cameraCapture);
              callback?.Invoke(cameraCapture);
              break;
            case BridgeAction.LoadFrontPhoto:
              _session.MobileDepositInfo.CallingWebView = caller;
              _session.MobileDepositInfo.IsFront = true;
              var cameraCaptureFront = new CameraPage
              {
                IsLegacy = true
              };
              await _navigationService.PushAsync(cameraCaptureFront);
              callback?.Invoke(cameraCaptureFront);
              break;
            case BridgeAction.LoadBackPhoto:
              _session.MobileDepositInfo.CallingWebView = caller;
              _session.MobileDepositInfo.IsFront = false;

              var cameraCaptureBack = new CameraPage
              {
                IsLegacy = true,
                Face = ImageFace.Back
              };
              await _navigationService.PushAsync(cameraCaptureBack);
              callback?.Invoke(cameraCaptureBack);
              break;
            case BridgeAction.DepositCheckSend:
              // The spinner covers the submission and is hidden once the response arrives.
              ShowSpinner();
              var response = await _session.DepositCheck(
                bridgeActionTask.Parameters["accountrow"],
                bridgeActionTask.Parameters["amount"]);
              HideSpinner();

              var script = "";
              // Success needs no error and no messages. A response without an error but with
              // messages reports true alongside those messages; an error reports false.
              if (!response.HasError && (response.Messages == null || response.Messages.Count == 0))
              {
                script = "DepositCheckStatus(true,'The check was submitted successfully');";
                _session.MobileDepositInfo.ClearCheckImages();
              }
              else
              {
                // Each non-blank message gains one trailing space: Held followed by CRLF, then
                // Review, become Held Review with a trailing space.
                var messagesText = string.Empty;
                foreach (var r in (response.Messages ?? Enumerable.Empty<EventMessage>()).Where(m => !string.IsNullOrWhiteSpace(m.Message)))
                {
                  messagesText += r.Message.Replace("\r\n", "") + " ";
                }
                // A message containing a single quote has it replaced with &quot; so it cannot
                // close the script's string literal early; each message also has its line breaks
                // removed and gains a trailing space.
                script = "DepositCheckStatus(" + (!response.HasError).ToString().ToLower() + ",'" + messagesText.Replace("'", "&quot;") + "');";
              }

              // Eval runs on the main thread against caller, the web view that sent the request.
              Device.BeginInvokeOnMainThread(() =>
              {
                caller.Eval(script);
              });
              break;
            case BridgeAction.ShowDiagnostics:
              LoadContentPanel(new DiagnosticsView(), ViewTarget.Modal, AnimationType.Push);
              return;
            case BridgeAction.Logout:
            case BridgeAction.SessionTimeout:
            case BridgeAction.Login:
            case BridgeAction.SessionLocked:
            case BridgeAction.ApplicationUnauthorized:

              // ProcessingTimeout lets the next ConfirmClose close without a prompt, and
              // LastSignOutByUser is true only for an explicit Logout. The session and its cookie
              // are cleared and the signed-out state applied before the sign-on view replaces the
              // main content.
              ProcessingTimeout = true;
              App.Current.LastSignOutByUser = bridgeActionTask.Action == BridgeAction.Logout;
              _session.Logout();
              _deviceHelper.ClearSessionCookie();
              OnAuthenticationChanged(false);

              // Show sign on as main content
              LoadMainContent(
                new SignOnView(
                  AppContainer.Container.Resolve<ICustomerSettings>(),
                  AppContainer.Container.Resolve<ILayoutManager>(),
                  AppContainer.Container.Resolve<IDeviceSettings>(),
                  AppContainer.Container.Resolve<IDeviceHelper>(),
                  AppContainer.Container.Resolve<IDiagnosticsService>(),
                  AppContainer.Container.Resolve<ISession>()),
                false);

              // Locked and unauthorized outcomes add an alert after the sign-on view is shown.
              if (bridgeActionTask.Action == BridgeAction.SessionLocked)
                await App.Current.MainPage.DisplayAlert("", "Sign On failed due to exceeding the maximum consecutive attempts", "OK");

              if (bridgeActionTask.Action == BridgeAction.ApplicationUnauthorized)
                await App.Current.MainPage.DisplayAlert("", "Sign On failed. You do not have access to this application.", "OK");
              
              return;

            case BridgeAction.MailTo:
              _deviceHelper.OpenMailClient(bridgeActionTask);
              return;
            case BridgeAction.Tel:
              _deviceHelper.CallPhoneNumber(bridgeActionTask);
              return;
            case BridgeAction.OpenApp:
              // When the app cannot be opened, a modal with a close button shows an info page for
              // the nm parameter; any failure while building it is swallowed.
              var didOpen = await _deviceHelper.OpenApp(bridgeActionTask);
              if (didOpen)
                return;

              try
              {
                // Push internal browser with message saying you need to download the app from the url
                var appUrl = App.Current.CurrentEnvironment.BaseUrl(true) + "/ExternalContent/AppInfo?nm=" + bridgeActionTask.Parameters["nm"];
                var innerBridgeActionTask = new BridgeActionTask(BridgeAction.ShowModal);
                innerBridgeActionTask.Parameters["ShowCloseBtn"] = "true";
                LoadContentPanel(appUrl, ViewTarget.Modal, AnimationType.Push, innerBridgeActionTask);
              }
              catch { }
              return;
            case BridgeAction.OpenAppStore:
              _deviceHelper.OpenAppStore(bridgeActionTask);
              return;
            case BridgeAction.LandingPage:
              // The user is successfully signed in, load Account/Index
              OnAuthenticationChanged(true);
              LoadMainContent(_session.BaseUrl + "/Account/Index", bridgeActionTask, true);
              return;

            case BridgeAction.PosPayDecisionItemList:
              // Loadable native overrides (are also in HitTest url):
              LoadContentPanel(new PosPayDecisionItemsView(), ViewTarget.Right, AnimationType.Push);
              return;

            case BridgeAction.ActionComplete:
              // Used for when we're doing something natively and we need to tell the webview the action is complete
              ProcessActionComplete(bridgeActionTask);
              break;
            // Defaults (web should handle these):
            case BridgeAction.NoAction:
            case BridgeAction.ViewToHandle:
            case BridgeAction.ManageUser:
            case BridgeAction.PosPayIssuedItemEdit:
            case BridgeAction.PosPayIssuedItemList:
            case BridgeAction.AchPosPayDecisionItemList:
            case BridgeAction.AchPosPayPreAuthItemList:
            case BridgeAction.ReturnItemsList:
            case BridgeAction.PosPayIssuedItemListInReview:
            case BridgeAction.AchPosPayPreAuthItemListInReview:
            case BridgeAction.CheckDeposit:
              break;
          }
        }
        catch (Exception e)
        {
          AppCenterHelper.TrackError(e);
        }
      });
    }

    /// <summary>
    /// Acts on every parameter in turn, matching keys case-insensitively; unknown keys are ignored.
    /// Overlay keys load their value as a url into that target, and main reloads the main content.
    /// Hide, show, toggle and refresh take comma-separated target names. For example,
    /// hide=self,menu from a panel whose LayoutPanel is rightov hides the right overlay and then
    /// the menu.
    /// </summary>
    void LoadTargetPanel(BridgeActionTask bridgeActionTask, string layoutPanel)
    {
      foreach (var kv in bridgeActionTask.Parameters)
      {
        switch (kv.Key.ToLower())
        {
          // Load content into overlay
          case "rightov":
          case "bottomov":
          case "topov":
          case "modal":
          case "fullmodal":
            LoadContentPanel(kv.Value, GetTargetFromString(kv.Key, layoutPanel), AnimationType.Overlay, bridgeActionTask);
            break;
          // Reload main screen
          case "main":
            LoadMainContent(kv.Value, bridgeActionTask, true);
            break;
          case "hide":
            foreach (string s in kv.Value.Split(',')) HidePanel(GetTargetFromString(s, layoutPanel));
            break;
          case "show":
            foreach (string s in kv.Value.Split(',')) ShowPanel(GetTargetFromString(s, layoutPanel));
            break;
          case "toggle":
            foreach (string s in kv.Value.Split(',')) TogglePanel(GetTargetFromString(s, layoutPanel));
            break;
          // Names that map to Undefined are skipped before refreshing.
          case "refresh":
            foreach (string s in kv.Value.Split(','))
            {
              var target = GetTargetFromString(s, layoutPanel);
              if (target != ViewTarget.Undefined)
                RefreshPanel(target);
            }
            break;
        }
      }
    }

    /// <summary>
    /// Matching is case-insensitive, and anything unrecognized is Undefined. Self resolves the
    /// caller's panel name with null as that name's own panel, so no panel, or a panel itself named
    /// self, gives Undefined instead of recursing further.
    /// </summary>
    static ViewTarget GetTargetFromString(string target, string layoutPanel)
    {
      switch (target.ToLower())
      {
        case "rightov":
          return ViewTarget.Right;
        case "bottomov":
          return ViewTarget.Bottom;
        case "topov":
          return ViewTarget.Top;
        case "modal":
          return ViewTarget.Modal;
        case "fullmodal":
          return ViewTarget.FullModal;
        case "self":
          return layoutPanel != null ? GetTargetFromString(layoutPanel, null) : ViewTarget.Undefined;
        case "menu":
          return ViewTarget.Menu;
        case "main":
          return ViewTarget.Main;
        case "left":
          return ViewTarget.Left;
        default:
          return ViewTarget.Undefined;
      }
    }

    /// <summary>
    /// Maps a url to a bridge action through Bridge.HitTestUrl, then to that action's native view,
    /// if it has one.
    /// </summary>
    View GetNativeOverride(string urlParam)
    {
      var bridgeAction = Bridge.HitTestUrl(urlParam);
      return GetNativeOverride(bridgeAction);
    }

    /// <summary>
    /// Each call builds a new view. Actions without a native screen return null, and callers then
    /// fall back to loading web content.
    /// </summary>
    public View GetNativeOverride(BridgeAction bridgeAction)
    {
      switch (bridgeAction)
      {
        case BridgeAction.ShowDiagnostics:
          return new DiagnosticsView();
        case BridgeAction.ManageUser:
          return new ManageSavedUsersView();
        case BridgeAction.PosPayDecisionItemList:
          return new PosPayDecisionItemsMasterDetailView();
        case BridgeAction.AchPosPayDecisionItemList:
          return new AchPosPayDecisionItemsMasterDetailView();
        case BridgeAction.AchPosPayPreAuthItemList:
          return new AchPosPayPreAuthItemsMasterDetailView();
        case BridgeAction.PosPayIssuedItemList:
          // Startup filter configuration
          return new PosPayIssuedItemsMasterDetailView
          {
            SearchFilter =
            {
              Model = { ItemTypes = Models.Enums.PosPayIssuedItemSummaryTypeEnum.All }
            }
          };
        case BridgeAction.ReturnItemsList:
          return new ReturnItemsMasterDetailView();
        case BridgeAction.CheckDeposit:
          return new CheckDepositItemsMasterDetailView();
        case BridgeAction.DailySummary:
          return new DailySummaryView();
        case BridgeAction.PosPayIssuedItemListInReview:
          // The in-review variants clear their filters first, so the InReview status toggle is
          // applied to a known filter state.
          var inReviewIssuedView = new PosPayIssuedItemsMasterDetailView();
          inReviewIssuedView.SearchFilter.ClearFiltersCommand.Execute(null);
          inReviewIssuedView.SearchFilter.Model.ItemTypes =
            Models.Enums.PosPayIssuedItemSummaryTypeEnum.AllIndividual;
          inReviewIssuedView.SearchFilter.ToggleFilterCommand.Execute(Models.Enums.PosPayIssuedItemSummaryStatusEnum.InReview);
          return inReviewIssuedView;
        case BridgeAction.AchPosPayPreAuthItemListInReview:
          var inReviewPreAuthView = new AchPosPayPreAuthItemsMasterDetailView();
          inReviewPreAuthView.SearchFilter.ClearFiltersCommand.Execute(null);
          inReviewPreAuthView.SearchFilter.ToggleFilterCommand.Execute(Models.Enums.AchPosPayPreAuthItemStatusEnum.InReview);
          return inReviewPreAuthView;
      }
      return null;
    }


    /// <summary>
    /// The sign-on flag is cleared before the menu reloads, so a menu failure now goes through
    /// HandleMenuFailed. Passing isAuthenticated means a failure after sign-in signs the user out.
    /// The theme follows the new state, and the session timer runs only while signed in.
    /// </summary>
    public virtual void OnAuthenticationChanged(bool isAuthenticated)
    {
      SetupOffsets(true);

      _session.IsSignOnTask = false;
      HideMenu();
      TryLoadMenu(isAuthenticated);

      App.Current.SetTheme(isAuthenticated);
      if (isAuthenticated)
        App.Current.StartSessionTimer();
      else
        App.Current.StopSessionTimer();


    }

    #endregion

    /// <summary>
    /// Evaluated once, from the device idiom, when the type is first used.
    /// </summary>
    public static bool IsPhone = Device.Idiom == TargetIdiom.Phone;
    /// <summary>
    /// Explicit interface member giving ILayoutManager callers the view's Height.
    /// </summary>
    double ILayoutManager.Height => base.Height;
    #endregion
  }
}
