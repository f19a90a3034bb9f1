/*
 * Declares the manager of the app's main layout. It loads views, URLs or pages into the main
 * content and target panels, and shows and hides the menu, spinner, toasts and alerts. It also
 * tracks orientation and safe-area offsets and routes bridge requests from hybrid web views. Its
 * OrientationChanging, OrientationChanged and ContentChanged events let views follow layout
 * changes.
 */
using System;
using System.Windows.Input;
using Shared.Core.Controls;
using Shared.Core.Models;
using Shared.Core.Views;
using Xamarin.Forms;
using System.Collections.Generic;

namespace Shared.Core.Interfaces
{
    public interface ILayoutManager
    {
        List<ContentPanel> ContentPanelList { get; }
        void SetupEnvironmentOverlay();
        double TopOffset { get; }
        double BottomOffset { get; }
        double Width { get; }
        double Height { get; }
        void LoadContentPanel(View content, ViewTarget target, AnimationType animation);
        /// <summary>
        /// The URL overload can carry the BridgeActionTask behind the load, which defaults to null.
        /// The Page overload further down is the only LoadContentPanel that returns a Task.
        /// </summary>
        void LoadContentPanel(string url, ViewTarget target, AnimationType animation, BridgeActionTask task = null);
        /// <summary>
        /// Called with no arguments, it requests portrait without forcing.
        /// </summary>
        void SetOrientation(DeviceOrientation orientation = DeviceOrientation.Portrait, bool force = false);
        bool CanRotate(View view = null);
        void DisplayToast(string style, string message, Action callback = null);
        void ToggleMenu();
        void HideMenu();
        void MenuUpdateSwapUser(bool loadList);
        void ShowMenu();
        void RefreshMenu();
        void OnAuthenticationChanged(bool isAuthenticated);
        void ShowSwappingUser(string classService,string user);
        void HideSwappingUser();
        void AddToastAlerts(List<EventMessage> messageList);
        ToastNotificationView AddToastAlert(string style, string message);
        event EventHandler<OrientationChangeEventArgs> OrientationChanging;
        event EventHandler<OrientationChangeEventArgs> OrientationChanged;
        event EventHandler<ContentChangedEventArgs> ContentChanged;
        View MainContent { get; set; }
        bool IsInitialized { get; set; }
        void ShowAlerts();
        void RegisterAlertsAction(Action alertsAction);
        /// <summary>
        /// The Tuple&lt;MobileResponse, TItem&gt; has the same shape that ISession's
        /// SendApiRequestAsync methods return, so such a result can be passed straight in. The
        /// optional preToastCallback and postToastCallback each receive the item.
        /// </summary>
        void HandleActionedItemResponseToast<TItem>(string message, Tuple<MobileResponse, TItem> modified, Action<TItem> preToastCallback = null, Action<TItem> postToastCallback = null);
        View GetNativeOverride(BridgeAction bridgeAction);
        bool IsPortrait { get; }
        ICommand ReloadSafeAreaCommand { get; set; }
        void HandleBridgeRequest(BridgeActionTask bridgeActionTask, HybridWebView caller = null, Action<object> callback = null);
        void LoadMainContent(string url, BridgeActionTask task, bool isAuthenticated);
        void LoadMainContent(View content, bool isAuthenticated);
        void InitializeContent();
        void InitializeContent(View content);
        void TogglePanel(ViewTarget target);
        void ShowPanel(ViewTarget target, ContentPanel targetPanel = null);
        void HidePanel(ViewTarget target, ContentPanel targetPanel = null);
        void RemoveContentPanel(ContentPanel contentPanel);
        void RotateLayout();
        /// <summary>
        /// The view and overlay are optional, and timeout defaults to 15.
        /// </summary>
        void ShowSpinner(View view = null, bool hasOverlay = false, int timeout = 15);
        void HideSpinner();
        System.Threading.Tasks.Task LoadContentPanel(Page page, bool animated = false);
        bool ProcessingTimeout { get; set; }
        bool MenuSuccess { get; set; }
        void TryLoadMenu(bool isAuthenticated = false, bool isRetry = false);
        void ReviewApp(bool skipInitial = false);
    }
}
