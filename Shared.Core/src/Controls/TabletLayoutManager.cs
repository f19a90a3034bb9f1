/*
 * Builds the tablet screen as layers in an absolute layout: a main content layer, content panels
 * keyed by ViewTarget, and a menu column that slides in from the left. Each load adds the new
 * panel or view at zero opacity above the old one, fades it in, and only then removes the old one,
 * so the previous screen stays visible until the new one covers it. Web content fades in when its
 * Navigated event fires, while native views fade in at once. InitializeContent calls RefreshMenu
 * first, and ToggleMenu works on the MenuContent that RefreshMenu created.
 */
using System.Linq;
using Shared.Core.Interfaces;
using Shared.Core.Views;
using Xamarin.Forms;
using Shared.Core.Models;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Tablet and desktop layout: the same panels as the phone layout, but a modal panel is a
    /// centred column of the app's modal width instead of the full screen, and the side menu is a
    /// fixed-width column that slides in from the left over the content.
    /// </summary>
    public class TabletLayoutManager : LayoutManager
    {
        /// <summary>
        /// Serves as both the column width and the off-screen slide offset: a TranslationX of -320
        /// moves the column fully past the left edge.
        /// </summary>
        const double MenuWidth = 320;

        public TabletLayoutManager() : base()
        {
        }

        /// <summary>
        /// Modal panels are centred at the modal width; every other panel fills the layout.
        /// </summary>
        void AddPanel(ContentPanel panel)
        {
            // With proportional X at 0.5 the layout centres the fixed-width column: on a 1024-wide
            // layout with a modal width of 600, x = (1024 - 600) * 0.5 = 212.
            if (panel.ViewTarget == ViewTarget.Modal)
            {
                Children.Add(panel, new Rectangle(0.5, 0, App.GetModalWidth(), 1), AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.HeightProportional);
            }
            else
            {
                Children.Add(panel, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            }

            // Adding the panel to the list is what lets lookups by target, as in ShowPanel and the
            // old-panel search, find it.
            ContentPanelList.Add(panel);
        }

        ContentPanel NewPanel(ViewTarget target)
        {
            // The panel starts transparent at zero opacity, so adding it on top does not hide the
            // current screen before the fade-in.
            var panel = new ContentPanel
            {
                ViewTarget = target,
                BackgroundColor = Color.Transparent,
                Opacity = 0
            };
            // Takes the same _TopOffset margin that main content and the menu get.
            panel.Margin = new Thickness(0, _TopOffset, 0, 0);
            return panel;
        }

        public override void LoadContentPanel(string url, ViewTarget target, AnimationType animation, BridgeActionTask task)
        {
            base.LoadContentPanel(url, target, animation, task);

            ShowSpinner();
            HideMenu();

            // The current panel for the target, or null, is captured before the new one is added;
            // it is removed only after the new panel has faded in.
            var oldPanel = ContentPanelList.FirstOrDefault(p => p.ViewTarget == target);
            var newPanel = NewPanel(target);
            // The close callback fades the panel out before hiding and removing it.
            newPanel.RegisterClose(async panel =>
            {
                await panel.FadeTo(0, FadeSpeed, Easing.Linear);
                panel.IsVisible = false;
                panel.IsOpen = false;
                RemoveContentPanel(panel);
            });

            HybridWebView contentView = App.Current.UsingScreenReader ? new AccessibleWebView() : new HybridWebView();
            contentView.Source = url;
            contentView.BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent);
            contentView.LayoutPanel = target.ToString();
            // Only the presence of the ShowCloseBtn key counts; its value is never read.
            contentView.HasCloseButton = task != null && task.Parameters.ContainsKey("ShowCloseBtn");
            if (task != null && task.Parameters.ContainsKey("UserAgent"))
            {
                contentView.UserAgent = task.Parameters["UserAgent"];
            }

            // As on the phone, the panel only fades in once the page has navigated.
            contentView.Navigated += async () =>
            {
                HideSpinner();
                // Navigated can fire again for later navigations inside the page; the IsOpen check
                // limits the fade-in and the old panel's removal to the first one.
                if (!newPanel.IsOpen)
                {
                    // Raising the panel first puts it above the old panel, so the fade-in covers
                    // it.
                    RaiseChild(newPanel);
                    await newPanel.FadeTo(1, FadeSpeed, Easing.Linear);
                    newPanel.IsOpen = true;
                    RemoveContentPanel(oldPanel);
                }
            };

            newPanel.Content = contentView.HasNavigation
                ? AddContentWithHeader(contentView, target, false, false)
                : contentView;

            // The panel goes into the layout at zero opacity and stays invisible until the first
            // Navigated event.
            AddPanel(newPanel);
            ShowEnvironmentOverlay();
        }

        public override async void LoadContentPanel(View content, ViewTarget target, AnimationType animation)
        {
            base.LoadContentPanel(content, target, animation);

            HideMenu();

            ContentPanel oldPanel = ContentPanelList.FirstOrDefault(p => p.ViewTarget == target);
            var newPanel = NewPanel(target);
            newPanel.RegisterClose(async panel =>
            {
                // If the view refuses the close, the method returns early and the panel stays open
                // and visible.
                var navigationObject = ExtractINavigationObject(content);
                // The view may refuse to close, for example with unsaved changes.
                if (navigationObject != null && !await ConfirmClose(navigationObject.CanDisappear))
                {
                    return;
                }
                navigationObject?.OnDisappearing();

                await panel.FadeTo(0, FadeSpeed, Easing.Linear);
                panel.IsVisible = false;
                panel.IsOpen = false;
                RemoveContentPanel(panel);
            });

            newPanel.Content = content;
            if (content is INavigationObject)
            {
                if (content is MasterDetailView v)
                {
                    // A MasterDetailView's back action hides this panel's target.
                    v.BackCommand = new Command(() => HidePanel(target));
                }

                newPanel.Content = AddContentWithHeader(content, target, false, false);
                ExtractINavigationObject(content)?.OnAppearing();
            }

            AddPanel(newPanel);
            RaiseChild(newPanel);
            // Native content needs no page load, so the fade-in starts at once instead of waiting
            // for Navigated.
            await newPanel.FadeTo(1, FadeSpeed, Easing.Linear);
            newPanel.IsOpen = true;

            RemoveContentPanel(oldPanel);
            ShowEnvironmentOverlay();
            BroadcastContentChanged();
        }

        public override void LoadMainContent(string url, BridgeActionTask task, bool isAuthenticated)
        {
            base.LoadMainContent(url, task, isAuthenticated);

            ShowSpinner();

            // The current main view is captured so it stays on screen until the new page has
            // navigated.
            View oldMainContent = MainContent;
            HybridWebView newWebView = App.Current.UsingScreenReader ? new AccessibleWebView() : new HybridWebView();
            newWebView.Source = url;
            newWebView.Opacity = 0;
            newWebView.BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent);
            newWebView.LayoutPanel = "Main";
            newWebView.HasCloseButton = task != null && task.Parameters.ContainsKey("ShowCloseBtn");
            if (task != null && task.Parameters.ContainsKey("UserAgent"))
            {
                newWebView.UserAgent = task.Parameters["UserAgent"];
            }

            // Once the page has navigated, the new view fades in, then the old main view is
            // removed and told it disappeared, then any pending user-swap token is cancelled.
            newWebView.Navigated += async () =>
            {
                HideSpinner();
                await newWebView.FadeTo(1, FadeSpeed, Easing.Linear);
                Children.Remove(oldMainContent);
                ExtractINavigationObject(oldMainContent)?.OnDisappearing();
                App.Current.SwapUserCompleteToken?.Cancel();
            };

            View newMainContent = newWebView.HasNavigation
                ? AddContentWithHeader(newWebView, ViewTarget.Main, false, false)
                : newWebView;

            // The new view is added right away but stays at zero opacity until the Navigated
            // handler fades it in.
            Children.Add(newMainContent, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            // Modal panels are hidden at once, before the new page finishes loading.
            HidePanel(ViewTarget.Modal);
            HidePanel(ViewTarget.FullModal);
            // MainContent points to the new view even before it is visible.
            MainContent = newMainContent;
            ShowEnvironmentOverlay();
        }

        public override async void LoadMainContent(View content, bool isAuthenticated)
        {
            base.LoadMainContent(content, isAuthenticated);

            var oldMainContent = MainContent;
            // The margin is set before the header wrapping, so it lands on the content itself.
            content.Margin = new Thickness(0, _TopOffset, 0, 0);

            if (content is INavigationObject)
            {
                content = AddContentWithHeader(content, ViewTarget.Main, true, true);
                ExtractINavigationObject(content)?.OnAppearing();
            }

            content.Opacity = 0;
            MainContent = content;
            Children.Add(content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            // Uses NativeFadeSpeed rather than the FadeSpeed used for panels.
            await content.FadeTo(1, NativeFadeSpeed, Easing.Linear);

            // Modal panels and the old main view are dropped only after the new content is fully
            // opaque.
            HidePanel(ViewTarget.Modal);
            HidePanel(ViewTarget.FullModal);
            Children.Remove(oldMainContent);
            ExtractINavigationObject(oldMainContent)?.OnDisappearing();

            ShowEnvironmentOverlay();
            App.Current.SwapUserCompleteToken?.Cancel();
            BroadcastContentChanged();
        }

        public override void InitializeContent()
        {
            ShowSpinner();

            HybridWebView content = App.Current.UsingScreenReader ? new AccessibleWebView() : new HybridWebView();
            // The first page is the account index under the session's base URL; the spinner hides
            // on Navigated.
            content.Source = $"{App.Current.Session.BaseUrl}/account/index";
            content.BackgroundColor = App.GetResourceValue("BackgroundColor", Color.Transparent);
            content.LayoutPanel = "Main";
            content.Navigated += () => HideSpinner();

            InitializeContent(content);
        }

        public override void InitializeContent(View content)
        {
            // Builds the menu before the content is added.
            RefreshMenu();

            content.Margin = new Thickness(0, _TopOffset, 0, 0);
            Children.Add(content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            MainContent = content;

            SetupEnvironmentOverlay();
            // IsInitialized is set only after the content, menu and environment overlay are in
            // place.
            IsInitialized = true;
        }

        public override void RefreshMenu()
        {
            base.RefreshMenu();

            // Any previous menu is removed first, so repeated refreshes leave only one menu view
            // in the layout.
            if (MenuContent != null)
            {
                Children.Remove(MenuContent);
            }

            // A new menu always starts closed and hidden, whatever state the old one was in.
            IsMenuOpen = false;
            MenuContent = new MenuView { IsVisible = false };
            MenuContent.Margin = new Thickness(0, _TopOffset, 0, 0);

            // A fixed-width column at the left edge, lowered under the content until it opens.
            Children.Add(MenuContent, new Rectangle(0, 0, MenuWidth, 1), AbsoluteLayoutFlags.HeightProportional);
            LowerChild(MenuContent);
        }

        public override void ShowPanel(ViewTarget target, ContentPanel targetPanel = null)
        {
            var panel = targetPanel ?? ContentPanelList.FirstOrDefault(p => p.ViewTarget == target);
            if (panel != null)
            {
                panel.IsVisible = true;
                RaiseChild(panel);
                // The fade is not awaited, so IsOpen becomes true while the panel is still fading
                // in.
                panel.FadeTo(1, FadeSpeed, Easing.Linear);
                panel.IsOpen = true;
            }

            ShowEnvironmentOverlay();
        }

        public override async void ToggleMenu()
        {
            if (IsMenuOpen)
            {
                // Closing slides the column fully off screen, then lowers it, collapses any open
                // sub-entry and hides it.
                await MenuContent.TranslateTo(-MenuWidth, 0, SlideSpeed, Easing.Linear);
                LowerChild(MenuContent);
                (MenuContent as MenuView).CloseSubEntry(false);
                MenuContent.IsVisible = false;
                IsMenuOpen = false;
            }
            else
            {
                // Opening first places the column off screen, then raises it above the content and
                // slides it to x = 0.
                MenuContent.TranslationX = -MenuWidth;
                MenuContent.IsVisible = true;
                RaiseChild(MenuContent);
                await MenuContent.TranslateTo(0, 0, SlideSpeed, Easing.Linear);
                // The modal panel is hidden only after the slide-in has finished.
                HidePanel(ViewTarget.Modal);
                IsMenuOpen = true;
            }

            ShowEnvironmentOverlay();
        }
    }
}
