/*
 * Maps URLs to app actions: IsUrlHandled and HitTestUrl look them up in a lazily built,
 * case-insensitive table that maps hybrid-scheme host names and AppPath-prefixed http paths to
 * BridgeAction values, while tel, mailto and app store schemes map directly. A separate host
 * whitelist decides whether unmapped http(s) URLs are left alone. All state is static and shared,
 * and setting AppPath discards the table so that it is rebuilt with the new prefix on next use.
 * BridgeActionTask carries the chosen action with its URI and parses the query string into
 * parameters on first access.
 */
using System.Collections.Generic;
using System;

namespace Shared.Core.Models
{
    public class Bridge {
        /// <summary>
        /// Null until the first lookup or AddBridgeList; SetupBridgeList fills it together with
        /// _bridgeExternalList.
        /// </summary>
        private static Dictionary<string, BridgeAction> _bridgeList;
        /// <summary>
        /// Used as a set: only its keys are consulted, as the actions IsActionExternal reports as
        /// external.
        /// </summary>
        private static Dictionary<BridgeAction, bool> _bridgeExternalList;
        private static string _AppPath;

        public static string AppPath
        {
            get
            {
                return _AppPath;
            }
            set
            {
                // Dropping the table makes the next lookup rebuild it with the new prefix; entries
                // added through AddBridgeList are lost too, so add them after AppPath is set.
                _AppPath = value;
                _bridgeList?.Clear();
                _bridgeList = null;
            }
        }

        /// <summary>
        /// Hosts compare ignoring case, and every add stores true, so only membership matters.
        /// </summary>
        private static Dictionary<string, bool> _whiteList = new Dictionary<string, bool>(StringComparer.CurrentCultureIgnoreCase);

        public static Dictionary<string, bool> WhiteList => _whiteList;

        public static void AddWhiteList(string host)
        {
            if (string.IsNullOrWhiteSpace(host)) return;
            _whiteList[host] = true;
        }

        public static void AddWhiteList(EnvironmentDefinition environment)
        {
            if (environment == null || string.IsNullOrWhiteSpace(environment.HostName))
                return;
            _whiteList[environment.HostName] = true;
        }

        /// <summary>
        /// A null list throws when Count is read; null entries and entries with a blank HostName
        /// are skipped by the single-environment overload.
        /// </summary>
        public static void AddWhiteList(List<EnvironmentDefinition> environmentList)
        {
            for (var c = 0; c < environmentList.Count; c++)
            {
                AddWhiteList(environmentList[c]);
            }
        }

        public static void AddWhiteList(string[] hostList) 
        {
            if (hostList == null || hostList.Length == 0)
                return;

            for (var c = 0; c < hostList.Length; c++)
            {
                if (!string.IsNullOrWhiteSpace(hostList[c]))
                    _whiteList[hostList[c]] = true;
            }
        }

        /// <summary>
        /// Builds the default table first if needed; Add throws if the url is already a key,
        /// including any default key, compared ignoring case.
        /// </summary>
        public static void AddBridgeList(string url, BridgeAction action)
        {
            if(_bridgeList == null)
                SetupBridgeList();

            _bridgeList.Add(url, action);
        }
        public static bool IsActionExternal(BridgeActionTask task)
        {
            if (task == null || task.Action == BridgeAction.NoAction)
                return false;

            if (_bridgeList == null)
                SetupBridgeList();

            // True only for OpenApp, OpenAppStore, Tel and MailTo.
            return _bridgeExternalList.ContainsKey(task.Action);
        }

        /// <summary>
        /// Returns null for a blank url, or for an http(s) URL whose path is unmapped but whose
        /// host is whitelisted; returns a NoAction task for unknown schemes, unmapped hybrid hosts
        /// and unmapped non-whitelisted http(s) hosts; otherwise returns a task with the mapped
        /// action and the URI.
        /// </summary>
        public static BridgeActionTask IsUrlHandled(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return null;
            
            if (_bridgeList == null)
                SetupBridgeList();

            // Throws UriFormatException when url is not a valid absolute URI; nothing here catches
            // it.
            var uri = new Uri(url);
            switch (uri.Scheme.ToLower())
            {
                case "hybrid":
                    if (_bridgeList != null && _bridgeList.ContainsKey(uri.Host))
                        return new BridgeActionTask(_bridgeList[uri.Host], uri);
                    break;
                case "tel":
                    return new BridgeActionTask(BridgeAction.Tel, uri);
                case "mailto":
                    return new BridgeActionTask(BridgeAction.MailTo, uri);
                case "itms-apps":
                case "market":
                    return new BridgeActionTask(BridgeAction.OpenAppStore, uri);
                case "http":
                case "https":
                    if (_bridgeList != null && _bridgeList.ContainsKey(uri.AbsolutePath))
                        return new BridgeActionTask(_bridgeList[uri.AbsolutePath], uri);

                    if (IsHostWhiteListed(uri.Host))
                        return null;

                    break;

                // NoAction tasks carry no URI, unlike the mapped cases.
                default:
                    return new BridgeActionTask(BridgeAction.NoAction, null);
            }
            return new BridgeActionTask(BridgeAction.NoAction, null);
        }

        public static bool IsHostWhiteListed(string host)
        {
            try
            {
                //If the whitelist hasn't been set, we just bypass this step
                if (_whiteList == null || _whiteList.ContainsKey(host))
                    return true;

                // Example: "app.example.com" is tried whole above, then the loop checks "com",
                // "example.com" and "app.example.com", so whitelisting "example.com" admits every
                // subdomain of it.
                var hosts = host.Split('.');
                string suffix = null;
                for (var c = hosts.Length - 1; c >= 0; c--)
                {
                    // The dot is added only once suffix already holds a label, so the first pass
                    // yields just the last label.
                    suffix = hosts[c] + (suffix != null ? "." : "") + suffix;
                    if (_whiteList.ContainsKey(suffix))
                        return true;
                }
                return false;
            }
            catch
            {
                //Probably a bad URI, auto allow host
                return true;
            }
            
        }
        /// <summary>
        /// Like the http(s) branch of IsUrlHandled but checks only the path, ignoring scheme, host
        /// and whitelist; url must be a valid absolute URI or the Uri constructor throws.
        /// </summary>
        public static BridgeAction HitTestUrl(string url){
            var uri = new Uri (url);

            if(_bridgeList == null)
                SetupBridgeList();

            if (_bridgeList == null || !_bridgeList.ContainsKey(uri.AbsolutePath))
                return BridgeAction.NoAction;

            return _bridgeList[uri.AbsolutePath];
        }

        private static void SetupBridgeList() {
            // Keys compare ignoring case; path keys embed AppPath as it is at build time, so a
            // null AppPath gives keys such as "/auth/timeout".
            _bridgeList = new Dictionary<string, BridgeAction>(StringComparer.CurrentCultureIgnoreCase) {
                ["jsstartspinner"] = BridgeAction.StartSpinner,
                ["jsstopspinner"] = BridgeAction.StopSpinner,
                ["jsshowmenu"] = BridgeAction.ShowMenu,
                ["showokdialog"] = BridgeAction.ShowOkDialog,
                ["jssendfrontphoto"] = BridgeAction.LoadFrontPhoto,
                ["jssendbackphoto"] = BridgeAction.LoadBackPhoto,
                ["jstakephoto"] = BridgeAction.TakePhoto,
                ["jsdepositsubmit"] = BridgeAction.DepositCheckSend,
                ["jslogout"] = BridgeAction.Logout,
                ["jsshowtoast"] = BridgeAction.ShowToast,
                ["jsmain"] = BridgeAction.LoadContentMain,
                ["jstogglecontent"] = BridgeAction.ToggleContent,
                ["jsmodal"] = BridgeAction.ShowModal,
                ["jshidemodal"] = BridgeAction.HideModal,
                ["jsloadcontent"] = BridgeAction.LoadContentTarget,
                ["jsactioncomplete"] = BridgeAction.ActionComplete,
                //Standard Paths
                [_AppPath + "/auth/timeout"] = BridgeAction.SessionTimeout,
                [_AppPath + "/sessiontimedout.aspx"] = BridgeAction.SessionTimeout,
                [_AppPath + "/core/common/sessiontimedout.aspx"] = BridgeAction.SessionTimeout,
                [_AppPath + "/auth/signout"] = BridgeAction.Logout,
                [_AppPath + "/sessionsignout.aspx"] = BridgeAction.Logout,
                [_AppPath + "/core/common/sessionsignout.aspx"] = BridgeAction.Logout,
                [_AppPath + "/core/common/sessionlocked.aspx"] = BridgeAction.SessionLocked,
                [_AppPath + "/core/common/applicationunauthorized.aspx"] = BridgeAction.ApplicationUnauthorized,
                [_AppPath + "/signon.aspx"] = BridgeAction.Login,
                [_AppPath + "/auth/signon"] = BridgeAction.Login,
                [_AppPath + "/core/common/sessionclosed.aspx"] = BridgeAction.Login,
                [_AppPath + "/core/common/sessionappnotavail.aspx"] = BridgeAction.Login,
                [_AppPath + "/core/common/sessionnotvalid.aspx"] = BridgeAction.Login,
                [_AppPath + "/core/common/sessionnotloaded.aspx"] = BridgeAction.Login,
                [_AppPath + "/core/common/sessioncookiesdisabled.aspx"] = BridgeAction.Login,
                [_AppPath + "/auth/signon"] = BridgeAction.Login,
                [_AppPath + "/auth/signonstep2"] = BridgeAction.Login,
                [_AppPath + "/portal/diagnostics"] = BridgeAction.ShowDiagnostics,
                [_AppPath + "/portal/manageusers"] = BridgeAction.ManageUser,
                [_AppPath + "/account/index"] = BridgeAction.LandingPage,
                [_AppPath + "/pospay/decisionitems"] = BridgeAction.PosPayDecisionItemList,
                [_AppPath + "/pospay/issueditems"] = BridgeAction.PosPayIssuedItemList,
                [_AppPath + "/achpospay/decisionitems"] = BridgeAction.AchPosPayDecisionItemList,
                [_AppPath + "/achpospay/preauthorizations"] = BridgeAction.AchPosPayPreAuthItemList,
                [_AppPath + "/returns/returneditems"] = BridgeAction.ReturnItemsList,
                [_AppPath + "/user/dailysummary"] = BridgeAction.DailySummary,
                [_AppPath + "/pospay/issueditems/inreview"] = BridgeAction.PosPayIssuedItemListInReview,
                [_AppPath + "/achpospay/preauthorizations/inreview"] = BridgeAction.AchPosPayPreAuthItemListInReview,
                [_AppPath + "/RemoteDeposit/Index"] = BridgeAction.CheckDeposit,
				[_AppPath + "/Device/OpenApp"] = BridgeAction.OpenApp

			};
            // Rebuilt on every setup, though its contents do not depend on AppPath.
            _bridgeExternalList = new Dictionary<BridgeAction, bool>
            {
                [BridgeAction.OpenApp] = true,
                [BridgeAction.OpenAppStore] = true,
                [BridgeAction.Tel] = true,
                [BridgeAction.MailTo] = true
            };
        }
    }

    /// <summary>
    /// One resolved action plus the URI it came from; ViewName and NativeContent are not set here.
    /// </summary>
    public class BridgeActionTask
    {
        private Dictionary<string, string> _params;
        public BridgeAction Action { get; set; }

        public Uri RequestUri { get; set; }
        public string ViewName { get; set; }
        public BridgeAction NativeContent { get; set; }
        public BridgeActionTask(BridgeAction action, Uri uri = null)
        {
            Action = action;
            RequestUri = uri;
        }
        /// <summary>
        /// Parsed once on first read and cached, so a later change to RequestUri is not reflected.
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            get
            {
                if (_params == null)
                {
                    ParseParams();
                }
                return _params;
            }
        }
        private void ParseParams()
        {
            _params = new Dictionary<string, string>();
            // A null URI or an empty query leaves an empty dictionary, which is still cached.
            if(string.IsNullOrEmpty(RequestUri?.Query))
                return;

            var query = RequestUri.Query;
            if (query.StartsWith("?"))
                query = query.Substring(1);

            var pairs = query.Split('&');
            foreach (var param in pairs)
            {
                // Only the text between the first and second '=' is kept, e.g. "a=b=c" yields key
                // a with value b; a pair without '=' gets an empty value.
                var keyValue = param.Split('=');
                var key = keyValue[0];
                var val = keyValue.Length > 1 ? keyValue[1] : string.Empty;

                if (val.Contains("http"))
                    val = Uri.UnescapeDataString(val);

                // Add throws if a key repeats in the query, e.g. ?a=1&a=2.
                _params.Add(key, val);
            }
        }
    }
}
