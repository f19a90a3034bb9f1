/*
 * Stacks full-size children in an absolute layout for phones: the main content, one content panel
 * per view target, a slide-in menu, and two thin transparent edge strips that catch pan gestures
 * to open or close that menu. Web content is added invisible behind a spinner and revealed only
 * when the web view raises Navigated, while native views are animated in at once. In both cases
 * the outgoing panel or main content is removed only after the new one is shown. MainContent,
 * MenuContent, ContentPanelList, IsMenuOpen and _rebuildMenuOnClose are shared by the loaders, the
 * menu toggle and the pan handlers. Every change to Children ends by raising the gesture strip
 * that matches the menu state, so the swipe stays on top.
 */
using System;
using Shared.Core.Views;
using Xamarin.Forms;
using System.Linq;
using Shared.Core.Interfaces;
using System.Collections.Generic;
using Shared.Core.ViewModels;
using Shared.Core.Models;

namespace Shared.Core.Controls
{
    public class PhoneLayoutManager : LayoutManager
    {
        /// <summary>
        /// Transparent hosts for the pan recognizers, created lazily on first use. The open strip
        /// sits on the left edge and the close strip near the right edge.
        /// </summary>
        private ContentView _openMenuGesture, _closeMenuGesture;

        /// <summary>
        /// Set when RefreshMenu runs while the menu is open, so the rebuild waits until ToggleMenu
        /// has closed the menu.
        /// </summary>
        bool _rebuildMenuOnClose;

        /// <summary>
        /// Created once with the object; their handlers are attached when the strips are first
        /// built and detached in Dispose.
        /// </summary>
        readonly PanGestureRecognizer _openMenuGestureRecognizer = new PanGestureRecognizer();
        readonly PanGestureRecognizer _closeMenuGestureRecognizer = new PanGestureRecognizer();

        protected override double MenuOffset { get; set; }

        public PhoneLayoutManager() : base()
        {
        }

        /// <summary>
        /// Adds a new transparent panel to Children and ContentPanelList at once, but it slides in
        /// only on its web view's first Navigated event. Until then the spinner shown here covers
        /// the wait.
        /// </summary>
        public override void LoadContentPanel(string url, ViewTarget target, AnimationType animation, BridgeActionTask task)
        {
            base.LoadContentPanel(url, target, animation, task);

            ShowSpinner();

            // Modal and FullModal panels open over whatever is shown; any other target closes the
            // menu first.
            if (target != ViewTarget.FullModal && target != ViewTarget.Modal)
            {
                HideMenu();
            }

            var oldPanel = ContentPanelList.FirstOrDefault(p => p.ViewTarget == target);
            var newPanel = new ContentPanel
            {
                ViewTarget = target,
                BackgroundColor = Color.Transparent,
                Opacity = 0
            };

            // Closing slides the panel off the right edge by the layout's full width before it is
            // hidden and removed from the list.
            newPanel.RegisterClose(async panel =>
            {
                await panel.TranslateTo(Width, 0, SlideSpeed, Easing.Linear);
                panel.IsVisible = false;
                panel.IsOpen = false;
                RemoveContentPanel(panel);
            });

            // With a screen reader active, the AccessibleWebView subtype is used instead.
            HybridWebView contentView = App.Current.UsingScreenReader ? new AccessibleWebView() : new HybridWebView();
            contentView.Source = url;
            contentView.VerticalOptions = LayoutOptions.FillAndExpand;
            contentView.HorizontalOptions = LayoutOptions.FillAndExpand;
            contentView.BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent);
            contentView.LayoutPanel = target.ToString();
            // Only the presence of the ShowCloseBtn key matters; its value is not read.
            contentView.HasCloseButton =
                task != null && task.Parameters.ContainsKey("ShowCloseBtn");

            // Set the user agent
            if(task != null && task.Parameters.ContainsKey("UserAgent"))
            {
                contentView.UserAgent = task.Parameters["UserAgent"];
            }

            contentView.Navigated += async () =>
            {
                HideSpinner();

                // IsOpen guards against a second slide-in when later navigations inside the same
                // web view raise Navigated again.
                if (!newPanel.IsOpen)
                {
                    // The panel is parked one width to the right and raised to the top before
                    // becoming opaque, so it slides in over every other child.
                    newPanel.TranslationX = Width;
                    newPanel.Opacity = 1;
                    this.RaiseChild(newPanel);

                    await newPanel.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
                    newPanel.TranslationX = 0;
                    newPanel.IsOpen = true;
                    
                    // The previous panel with the same target is removed only after the new one covers the
                    // screen, so nothing flashes between them.
                    RemoveContentPanel(oldPanel);
                }
            };

            newPanel.Content = contentView;
            newPanel.Margin = new Thickness(0, _TopOffset, 0, 0);

            // A header is added only when the view both reports HasNavigation and implements
            // INavigationObject.
            if (contentView.HasNavigation && contentView is INavigationObject)
            {
                newPanel.Content = AddContentWithHeader(contentView, target, false, false);
            }

            // With AbsoluteLayoutFlags.All, the rectangle (0, 0, 1, 1) is proportional, so the
            // panel fills the whole layout.
            Children.Add(newPanel, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            ContentPanelList.Add(newPanel);

            // Re-raises the menu gesture strip above the panel that was just added.
            ShowEnvironmentOverlay();
        }

        /// <summary>
        /// Native overload: nothing loads, so the slide starts at once. The method is async void,
        /// so callers cannot await it. The old panel for the same target is removed and content
        /// change is broadcast only after the slide ends.
        /// </summary>
        public override async void LoadContentPanel(View content, ViewTarget target, AnimationType animation)
        {
            base.LoadContentPanel(content, target, animation);

            if (target != ViewTarget.FullModal && target != ViewTarget.Modal)
            {
                HideMenu();
            }

            ContentPanel oldPanel = ContentPanelList.FirstOrDefault(p => p.ViewTarget == target);
            var newPanel = new ContentPanel
            {
                ViewTarget = target,
                BackgroundColor = Color.Transparent,
                Opacity = 0
            };

            // If the content's navigation object refuses CanDisappear through ConfirmClose, the
            // close stops and the panel stays open.
            newPanel.RegisterClose(async (panel) =>
            {
                var navigationObject = ExtractINavigationObject(content);
                if (navigationObject != null && !await ConfirmClose(navigationObject.CanDisappear))
                {
                    return;
                }
                navigationObject?.OnDisappearing();

                await panel.TranslateTo(Width, 0, SlideSpeed, Easing.Linear);

                panel.IsVisible = false;
                panel.IsOpen = false;
                RemoveContentPanel(panel);
            });

            newPanel.Content = content;
            newPanel.Margin = new Thickness(0, _TopOffset, 0, 0);

            if (content is INavigationObject)
            {
                // Hijack the back command if it's a master detail view
                if (content is MasterDetailView v)
                {
                    // The back command of a MasterDetailView is replaced so that back hides this
                    // panel's target.
                    v.BackCommand = new Command(() =>
                    {
                        HidePanel(target);
                    });
                }

                newPanel.Content = AddContentWithHeader(content, target, false, false);

                // OnAppearing runs before the panel is added to Children or animated.
                ExtractINavigationObject(content)?.OnAppearing();
            }

            Children.Add(newPanel, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            ContentPanelList.Add(newPanel);

            newPanel.TranslationX = Width;
            newPanel.Opacity = 1;

            await newPanel.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
            newPanel.TranslationX = 0;

            newPanel.IsOpen = true;

            RemoveContentPanel(oldPanel);

            ShowEnvironmentOverlay();

            BroadcastContentChanged();
        }

        /// <summary>
        /// MainContent points at the new, still invisible view right away. The Navigated handler
        /// later fades it in, removes the old main content captured here, calls its OnDisappearing
        /// and cancels any pending SwapUserCompleteToken.
        /// </summary>
        public override void LoadMainContent(string url, BridgeActionTask task, bool isAuthenticated)
        {
            base.LoadMainContent(url, task, isAuthenticated);

            ShowSpinner();

            View oldMainContent = MainContent;

            HybridWebView newWebView = App.Current.UsingScreenReader ? new AccessibleWebView() : new HybridWebView();

            newWebView.Source = url;
            newWebView.Opacity = 0;
            newWebView.BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent);
            newWebView.LayoutPanel = "Main";
            newWebView.HasCloseButton =
                task != null && task.Parameters.ContainsKey("ShowCloseBtn");

            // Set the user agent
            if (task != null && task.Parameters.ContainsKey("UserAgent"))
            {
                newWebView.UserAgent = task.Parameters["UserAgent"];
            }

            newWebView.Navigated += async () =>
            {
                // The layout background is set from the Special1Color resource and copied to the
                // main page.
                this.BackgroundColor = (Color)App.GetResourceValue("Special1Color");

                App.Current.MainPage.BackgroundColor = BackgroundColor;

                HideSpinner();

                await newWebView.FadeTo(1, FadeSpeed, Easing.Linear);
                newWebView.Opacity = 1;

                Children.Remove(oldMainContent);

                ExtractINavigationObject(oldMainContent)?.OnDisappearing();

                if (App.Current.SwapUserCompleteToken != null)
                {
                    App.Current.SwapUserCompleteToken.Cancel();
                }
            };

            View newMainContent = newWebView;

            if (newWebView.HasNavigation)
            {
                newMainContent = AddContentWithHeader(newWebView, ViewTarget.Main, false, false);
            }

            Children.Add(newMainContent, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            // Both modal layers are hidden at load time, before the new page has navigated.
            HidePanel(ViewTarget.Modal);
            HidePanel(ViewTarget.FullModal);

            MainContent = newMainContent;

            SetMenuOpenPanContainer();

            ShowEnvironmentOverlay();
        }

        /// <summary>
        /// Native overload: the new content fades in over an opaque white backdrop. Only then are
        /// the backdrop, the modals and the old main content removed.
        /// </summary>
        public override async void LoadMainContent(View content, bool isAuthenticated)
        {
            base.LoadMainContent(content, isAuthenticated);

            content.Opacity = 0;

            var oldMainContent = MainContent;

            content.Margin = new Thickness(0, _TopOffset, 0, 0);

            if (content is INavigationObject)
            {
                // When the content is wrapped in a header, the inner view is set back to opaque.
                // The variable is then reassigned to the wrapper, and only the wrapper is faded
                // from 0 to 1.
                content.Opacity = 1;

                content = AddContentWithHeader(content, ViewTarget.Main, true, true);

                ExtractINavigationObject(content)?.OnAppearing();

                content.Opacity = 0;
            }

            MainContent = content;

            // The white view is added beneath the new content, so during the fade the new content
            // blends over white instead of the old main content.
            var transition = new ContentView { BackgroundColor = Color.White };

            Children.Add(transition, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            Children.Add(content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            this.BackgroundColor = (Color)App.GetResourceValue("Special1Color");

            App.Current.MainPage.BackgroundColor = BackgroundColor;
            await content.FadeTo(1, NativeFadeSpeed, Easing.Linear);
            content.Opacity = 1;

            Children.Remove(transition);

            HidePanel(ViewTarget.Modal);
            HidePanel(ViewTarget.FullModal);
            Children.Remove(oldMainContent);

            ExtractINavigationObject(oldMainContent)?.OnDisappearing();

            SetMenuOpenPanContainer();

            ShowEnvironmentOverlay();

            if (App.Current.SwapUserCompleteToken != null)
            {
                App.Current.SwapUserCompleteToken.Cancel();
            }

            BroadcastContentChanged();
        }

        /// <summary>
        /// Starts on the session's account/index page under BaseUrl, hidden until first Navigated.
        /// The fade targets whatever MainContent refers to when that event fires.
        /// </summary>
        public override void InitializeContent()
        {
            ShowSpinner();

            HybridWebView content = App.Current.UsingScreenReader ? new AccessibleWebView() : new HybridWebView();

            content.Source = $"{App.Current.Session.BaseUrl}/account/index";
            content.Opacity = 0;
            content.BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent);
            content.LayoutPanel = "Main";
            content.Navigated += async () =>
            {
                HideSpinner();

                await MainContent.FadeTo(1, FadeSpeed, Easing.Linear);
                MainContent.Opacity = 1;
            };

            content.Margin = new Thickness(0, _TopOffset, 0, 0);

            Children.Add(content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            MainContent = content;

            SetMenuOpenPanContainer();

            SetupEnvironmentOverlay();

            IsInitialized = true;
        }

        /// <summary>
        /// Native start: the menu is built first and the content is shown at once, without a
        /// spinner or fade.
        /// </summary>
        public override void InitializeContent(View content)
        {
            RefreshMenu();

            content.Margin = new Thickness(0, _TopOffset, 0, 0);

            Children.Add(content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            MainContent = content;

            SetMenuOpenPanContainer();

            SetupEnvironmentOverlay();

            IsInitialized = true;
        }

        /// <summary>
        /// The insets are fixed at zero, so _TopOffset and _BottomOffset both become 0. Padding is
        /// a struct, so it is copied, its Bottom changed and the copy assigned back, keeping the
        /// other three sides.
        /// </summary>
        protected override void SetupOffsets(bool isAuthenticated)
        {
            DependencyService.Get<IDeviceHelper>();
            var safeInsets = new Thickness(0, 0, 0, 0);
            _TopOffset = safeInsets.Top;
            _BottomOffset = safeInsets.Bottom;

            var newPadding = Padding;
            newPadding.Bottom = _BottomOffset;
            Padding = newPadding;
        }

        /// <summary>
        /// Signing out resets both backgrounds to Special1Color; signing in changes neither.
        /// </summary>
        public async override void OnAuthenticationChanged(bool isAuthenticated)
        {
            base.OnAuthenticationChanged(isAuthenticated);

            if (!isAuthenticated)
            {
                this.BackgroundColor = (Color)App.GetResourceValue("Special1Color");

                App.Current.MainPage.BackgroundColor = BackgroundColor;
            }
        }

        /// <summary>
        /// Builds a fresh MenuView, hidden and lowered to the bottom of the z-order. While the menu
        /// is open it only marks the rebuild for ToggleMenu to do after closing.
        /// </summary>
        public override void RefreshMenu()
        {
            base.RefreshMenu();

            if (IsMenuOpen)
            {
                _rebuildMenuOnClose = true;
                return;
            }

            _rebuildMenuOnClose = false;

            if(MenuContent != null)
            {
                Children.Remove(MenuContent);
            }

            IsMenuOpen = false;
            MenuContent = new MenuView();
            MenuContent.IsVisible = false;

            MenuContent.Margin = new Thickness(0, _TopOffset, 0, 0);

            Children.Add(MenuContent, new Rectangle(-1, 0, 1, 1), AbsoluteLayoutFlags.All);
            LowerChild(MenuContent);
        }

        /// <summary>
        /// An explicit targetPanel wins over the lookup by target. The slide back to x = 0 is not
        /// awaited, so the overlay is raised while the panel is still moving.
        /// </summary>
        public override void ShowPanel(ViewTarget target, ContentPanel targetPanel = null)
        {
            // Find the panel matching the requested target
            var panel = targetPanel
                ?? ContentPanelList.FirstOrDefault(p => p.ViewTarget == target);

            if (panel != null)
            {
                panel.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
            }

            ShowEnvironmentOverlay();
        }

        // For Accessibility: Do not show children other than menu when it is open
        public void AccessibilityShowHideNonMenuChildren(bool showChildren)
        {
            // Visibility is set on every child except the menu, the environment overlay and null
            // entries.
            for (int iChild = 0; iChild < Children.Count; iChild++)
            {
                if (Children[iChild] != MenuContent && Children[iChild] != EnvironmentOverlay && Children[iChild] != null)
                    Children[iChild].IsVisible = showChildren;
            }
        }

        /// <summary>
        /// Closing restores the other children for screen readers first, so they are present while
        /// the menu slides off by the full width. It then lowers the menu and close strip,
        /// collapses sub-entries and runs any deferred rebuild. Opening parks the menu off the left
        /// edge, slides it in, then hides the Modal panel and installs the close strip.
        /// </summary>
        public override async void ToggleMenu()
        {
            //menu status is open/true
            if (IsMenuOpen)
            {
                // Accessibility - show all children except menu
                if (App.Current.UsingScreenReader)
                    AccessibilityShowHideNonMenuChildren(true);

                await this.MenuContent.TranslateTo(-this.Width, 0, SlideSpeed, Easing.Linear);
                this.LowerChild(MenuContent);

                this.LowerChild(_closeMenuGesture);

                (MenuContent as MenuView).CloseSubEntry(false);
                MenuContent.IsVisible = false;

                IsMenuOpen = false;

                ShowEnvironmentOverlay();

                if (_rebuildMenuOnClose)
                {
                    RefreshMenu();
                }
            }
            //open menu
            else
            {
                MenuContent.TranslationX = -this.Width;
                MenuContent.IsVisible = true;
                this.RaiseChild(MenuContent);

                await this.MenuContent.TranslateTo(0, 0, SlideSpeed, Easing.Linear);

                HidePanel(ViewTarget.Modal); //hide other panels

                SetMenuCloseGestureRecognizer(); //set the gesture recognzier to close the open menu

                IsMenuOpen = true;

                ShowEnvironmentOverlay();

                // Accessibility - show menu only so hide rest of children
                if (App.Current.UsingScreenReader)
                    AccessibilityShowHideNonMenuChildren(false);
            }
        }

        /// <summary>
        /// The open strip is 20 units wide in absolute terms, at proportional x 0, with full
        /// proportional height inset 75 units at top and bottom. It is built once and raised on
        /// every call.
        /// </summary>
        void SetMenuOpenPanContainer()
        {
            if (this._openMenuGesture == null)
            {
                this._openMenuGesture = new ContentView();
                this._openMenuGesture.BackgroundColor = Color.Transparent;

                _openMenuGestureRecognizer.PanUpdated += OnMenuOpenPanUpdated;
                _openMenuGesture.GestureRecognizers.Add(_openMenuGestureRecognizer);

                _openMenuGesture.Margin = new Thickness(0, 75, 0, 75);
                Children.Add(_openMenuGesture, new Rectangle(0, 0, 20, 1), AbsoluteLayoutFlags.PositionProportional | AbsoluteLayoutFlags.HeightProportional);
            }

            this.RaiseChild(_openMenuGesture);
        }
        /// <summary>
        /// The close strip's X is absolute and fixed at Width − 20 as measured when the strip is
        /// first created. Its height is proportional, with the same 75-unit insets.
        /// </summary>
        void SetMenuCloseGestureRecognizer()
        {
            if (this._closeMenuGesture == null)
            {
                this._closeMenuGesture = new ContentView();
                this._closeMenuGesture.BackgroundColor = Color.Transparent;

                this._closeMenuGesture.Margin = new Thickness(0, 75, 0, 75);

                _closeMenuGestureRecognizer.PanUpdated += OnMenuClosePanUpdated;
                _closeMenuGesture.GestureRecognizers.Add(_closeMenuGestureRecognizer);

                Children.Add(_closeMenuGesture, new Rectangle(this.Width - 20, 0, 20, 1), AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.HeightProportional);
            }
            this.RaiseChild(_closeMenuGesture);
        }

        /// <summary>
        /// Running moves the menu to TotalX − menu width. With a 300-wide menu, a 120 drag puts it
        /// at −180; drags past 300 keep the last position. Completed opens the menu if more than a
        /// quarter of MainContent's width shows. With MainContent 400 wide the threshold is 100,
        /// and 300 − 180 = 120 passes.
        /// </summary>
        private async void OnMenuOpenPanUpdated(object sender, PanUpdatedEventArgs e)
        {

            // Handle the pan
            switch (e.StatusType)
            {
                case GestureStatus.Running:

                    // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                    if (e.TotalX <= MenuContent.Width)
                    {
                        MenuContent.TranslationX = e.TotalX - MenuContent.Width;
                    }

                    if (!MenuContent.IsVisible)
                    {
                        this.RaiseChild(this.MenuContent);
                        this.MenuContent.IsVisible = true;
                    }

                    break;


                case GestureStatus.Completed:
                    if ((MenuContent.TranslationX + MenuContent.Width) > (MainContent.Width / 4))
                    {
                        await this.MenuContent.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
                        this.SetMenuCloseGestureRecognizer();

                        this.IsMenuOpen = true;
                    }
                    else
                    {
                        await this.MenuContent.TranslateTo(-this.MenuContent.Width, 0, SlideSpeed, Easing.Linear);
                        this.IsMenuOpen = false;

                    }
                    break;

                case GestureStatus.Started:
                    if (!IsMenuOpen)
                    {
                        // A zero-length TranslateTo snaps a closed menu off-screen before the drag
                        // begins moving it.
                        await this.MenuContent.TranslateTo(-this.MenuContent.Width, 0, 0, Easing.Linear);
                    }
                    if (this.MenuContent.Opacity < 1)
                    {
                        this.MenuContent.Opacity = 1;
                    }

                    this.RaiseChild(MenuContent);

                    ShowEnvironmentOverlay();

                    break;


                case GestureStatus.Canceled:
                    await this.MenuContent.TranslateTo(-this.MenuContent.Width, 0, SlideSpeed, Easing.Linear);
                    this.IsMenuOpen = false;

                    break;
            }
        }

        /// <summary>
        /// After the base overlay is raised, whichever gesture strip matches IsMenuOpen is raised
        /// above it.
        /// </summary>
        public override void ShowEnvironmentOverlay()
        {
            base.ShowEnvironmentOverlay();

            if (IsMenuOpen)
            {
                this.RaiseChild(_closeMenuGesture);
            }
            else
            {
                this.RaiseChild(_openMenuGesture);
            }
        }

        /// <summary>
        /// Only leftward drags (TotalX ≤ 0) move the menu. On Completed, a menu moved less than 5%
        /// of MainContent's width snaps back open. With width 400 the limit is 20: a −15 drag stays
        /// open, while −30 closes and hides the menu. Canceled reopens it.
        /// </summary>
        private async void OnMenuClosePanUpdated(object sender, PanUpdatedEventArgs e)
        {

            // Handle the pan
            switch (e.StatusType)
            {
                case GestureStatus.Running:

                    // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                    if (e.TotalX <= 0)
                    {
                        MenuContent.TranslationX = e.TotalX;
                    }

                    break;


                case GestureStatus.Completed:
                    if (Math.Abs(MenuContent.TranslationX) < MainContent.Width * 0.05)
                    {
                        await this.MenuContent.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
                        this.IsMenuOpen = true;

                    }
                    else
                    {
                        await this.MenuContent.TranslateTo(-this.MenuContent.Width, 0, SlideSpeed, Easing.Linear);
                        this.LowerChild(_closeMenuGesture);
                        this.IsMenuOpen = false;

                        this.LowerChild(MenuContent);
                        MenuContent.IsVisible = false;
                    }


                    break;

                case GestureStatus.Started:
                    break;


                case GestureStatus.Canceled:
                    await this.MenuContent.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
                    this.IsMenuOpen = true;

                    break;
            }
        }

        /// <summary>
        /// Detaches only the two pan handlers; other children are left to the layout.
        /// </summary>
        public override void Dispose()
        {
            _closeMenuGestureRecognizer.PanUpdated -= OnMenuClosePanUpdated;
            _openMenuGestureRecognizer.PanUpdated -= OnMenuOpenPanUpdated;
        }
    }
}
