/*
 * A Xamarin.Forms view that holds a web page's address or markup, its load status and named bridge
 * callbacks, while the actual script running and refreshing are left to whoever subscribes to its
 * handlers. Eval passes script to EvalHandler under a lock, and OnNavigating and OnNavigated set
 * Status before raising their events. OverridePageLoad asks Bridge whether a URL is handled and
 * hands handled requests to the app's layout manager on a background task. Dispose, which
 * OnDisappearing also calls, drops the navigation events, both registries and EvalHandler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class HybridWebView
        : View
            , IDisposable
            , INavigationObject
    {
        /// <summary>
        /// Two-way binding lets a value set on the view itself flow back to the bound source, not
        /// only from source to view.
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            "Uri",
            typeof(string),
            typeof(HybridWebView),
            null,
            BindingMode.TwoWay);

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            "Source",
            typeof(string),
            typeof(HybridWebView),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// Serializes Eval calls so EvalHandler is never invoked by two threads at once; it does
        /// not guard the registries or event fields.
        /// </summary>
        private readonly object _evalLock = new object();
        /// <summary>
        /// Keyed by callback name, so a name can be registered only once until it is removed.
        /// </summary>
        private readonly Dictionary<string, Action<string>> _registeredActions;
        private readonly Dictionary<string, Func<string, object[]>> _registeredFunctions;
        public EventHandler<string> EvalHandler;

        public EventHandler Refreshing;

        public HybridWebView()
        {
            _registeredActions = new Dictionary<string, Action<string>>();
            _registeredFunctions = new Dictionary<string, Func<string, object[]>>();
        }

        public bool IsLoading { get; set; } = false;

        public bool HasNavigation { get; set; } = false;

        public bool HasCloseButton { get; set; } = false;

        /// <summary>
        /// Starts as Navigating and changes only through OnNavigating and OnNavigated.
        /// </summary>
        public HybridWebViewStatus Status { get; private set; } = HybridWebViewStatus.Navigating;

        public bool CanDisappear { get; set; } = true;

        public void Eval(string script)
        {
            lock (_evalLock)
            {
                EvalHandler?.Invoke(this, script);
            }
        }

        public event NavigatedHandler Navigated;

        public virtual void OnNavigated()
        {
            Status = HybridWebViewStatus.Navigated;
            Navigated?.Invoke();
        }

        public event NavigatingHandler Navigating;

        public virtual void OnNavigating()
        {
            Status = HybridWebViewStatus.Navigating;
            Navigating?.Invoke();
        }

        public void Refresh()
        {
            Refreshing?.Invoke(this, EventArgs.Empty);
        }


        public string Source
        {
            get => (string) GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public string Uri
        {
            get => (string) GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        public string UserAgent { get; set; }

        public string LayoutPanel { get; set; }

        /// <summary>
        ///     The amount of time before the hybrid webview will start to timeout for loading pages (if it has a plugin that wants
        ///     to know)
        /// </summary>
        public int Timeout { get; set; }  = -1;

        /// <summary>
        ///     In hybrid mode whether or not we are able to "rotate" views. If this is turned off, and views are rotated, they
        ///     will replace an existing view of a given type
        /// </summary>
        public bool CanRotate { get; set; } = false;

        public string Title { get; set; }

        public void RegisterCallback(string name, Action<string> action)
        {
            // Dictionary.Add throws ArgumentException for a name already present, so call
            // RemoveCallback first to replace a callback.
            _registeredActions.Add(name, action);
        }

        public bool RemoveCallback(string name)
        {
            return _registeredActions.Remove(name);
        }

        public void RegisterNativeFunction(string name, Func<string, object[]> func)
        {
            _registeredFunctions.Add(name, func);
        }

        /// <summary>
        /// This overload takes only a name and removes that function, returning false if the name
        /// was not registered.
        /// </summary>
        public bool RegisterNativeFunction(string name)
        {
            return _registeredFunctions.Remove(name);
        }

        public void RemoveAllCallbacks()
        {
            _registeredActions.Clear();
        }

        public void RemoveAllFunctions()
        {
            _registeredFunctions.Clear();
        }

        public bool OverridePageLoad(string url)
        {
            // A null result, ViewToHandle, or LandingPage while IsLoading returns false so the
            // page loads normally; for example LandingPage with IsLoading false falls through to
            // the layout manager.
            var bridgeTask = Bridge.IsUrlHandled(url);
            if (bridgeTask == null ||
                bridgeTask.Action == BridgeAction.ViewToHandle ||
                (IsLoading && bridgeTask.Action == BridgeAction.LandingPage)) return false;
            // NoAction is consumed without loading and without any handler.
            if (bridgeTask.Action == BridgeAction.NoAction) return true;
            // Runs on the thread pool, so true is returned before handling finishes and any
            // exception is not seen by the caller.
            Task.Run(() => { App.Current.LayoutManager.HandleBridgeRequest(bridgeTask, this, null); });
            return true;
        }

        public void Dispose()
        {
            // Afterwards Eval and navigation calls reach no subscriber; Refreshing is left
            // attached.
            Navigated = null;
            Navigating = null;
            RemoveAllCallbacks();
            RemoveAllFunctions();
            EvalHandler = null;
        }

        public void OnAppearing()
        {
        }

        /// <summary>
        ///     Get rid of the current web view data if we are disappearing
        /// </summary>
        public void OnDisappearing()
        {
            // OnAppearing restores nothing, so callbacks, functions and handlers must be
            // registered again if the view is shown again.
            Dispose();
        }
    }
}
