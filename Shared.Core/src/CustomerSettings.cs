/*
 * Holds the app's configuration defaults: sign-in and user feature switches, App Center settings,
 * a server list, names for ACH pre-authorizations and the initial bridge action. Subclasses
 * override the virtual methods to supply environments, resources, styles and service display
 * names, and the base versions return empty or null results. GetDevelopmentEnvironments helps
 * build environment lists from a fixed set of three aliases. LoadCustomResources fills one
 * resource dictionary that it returns on every call.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Shared.Core
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Configuration object defines many properites to configure the application.")]
    public class CustomerSettings : ICustomerSettings
    {
        protected bool _resourcesLoaded = false;

        protected ResourceDictionary _baseResources = new ResourceDictionary();
        protected List<string> _serverWhiteList = new List<string>();
        /// <summary>
        /// Recomputed on every read by calling the virtual GetAvailableEnvironments, so each access
        /// yields a new list; the base class returns an empty one.
        /// </summary>
        public List<EnvironmentDefinition> Environments => GetAvailableEnvironments();
        public InitialConfig Config { get; set; } = new InitialConfig();
        public bool EnableSolviNia { get; set; }

        public string DefaultEnvironment { get; set; }
        public string DefaultCookieName { get; set; }
        public bool EnableBioMetricLogin { get; set; } = true;
        public bool EnableSavedUser { get; set; } = true;
        public AppCenterConfigModel AppCenterConfig { get; set; }
        public bool EnableSignInCustomerService { get; set; } = true;
        public bool EnableSignInEnroll { get; set; } = true;
        public bool EnableSignInForgotPassword { get; set; } = true;
        public string SignInFooterText { get; set; } = string.Empty;
        public bool EnableSignInAds { get; set; } = true;
        public bool EnableSwapUsers { get; set; } = true;
        public IDeviceSettings DeviceSettings { get; set; }
        /// <summary>
        /// Returns the backing field itself, so items added through this property change the list
        /// this settings object holds.
        /// </summary>
        public List<string> ServerWhiteList => _serverWhiteList;
        /// <summary>
        /// Not stored: sign-in locations count as enabled exactly when SignInLocationsUrl is
        /// neither null nor empty.
        /// </summary>
        public bool EnableSignInLocations => !string.IsNullOrEmpty(SignInLocationsUrl);
        public string SignInLocationsUrl { get; set; }
        public NameConvention ACHPreAuthObjectName { get; set; } = new NameConvention() { Name = "ACH Pre-Authorization", PluralName = "ACH Pre-Authorizations" };
        public bool EnableACHPreAuthFilterBar { get; set; } = true;
        public BridgeAction InitialViewBridge { get; set; }

        public CustomerSettings()
        {
            // Assigned in the constructor, so every instance starts with this App Center
            // configuration until a caller or subclass assigns another.
            AppCenterConfig = new AppCenterConfigModel()
            {
                IOsAppSecret = "<ios_app_secret>",
                AndroidAppSecret = "<android_app_secret>",
                LogTag = "SELRENEX-app-center"
            };
        }

        /// <summary>
        /// The base implementation offers no environments; an override can return lists built with
        /// GetDevelopmentEnvironments.
        /// </summary>
        public virtual List<EnvironmentDefinition> GetAvailableEnvironments()
        {
            return new List<EnvironmentDefinition>();
        }

        /// <summary>
        /// Always yields three entries. For example, prefixes "Dev" and "api" give "Dev-Atari" at
        /// host "api-mobile.atari.tellabex.example".
        /// </summary>
        protected List<EnvironmentDefinition> GetDevelopmentEnvironments(string environmentPrefix, string serverPrefix)
        {
            var list = new List<EnvironmentDefinition>();
            // Each tuple pairs an alias with a hex color string that is passed to Color.FromHex.
            var aliases = new[] { ("Atari", "e41b23"), ("Nes", "b2b4b2"), ("Sega", "17569b") };

            foreach (var a in aliases)
            {
                // The environment name keeps the alias casing, while the host uses the lower-cased
                // alias.
                list.Add(new EnvironmentDefinition($"{environmentPrefix}-{a.Item1}", $"{serverPrefix}-mobile.{a.Item1.ToLower()}.tellabex.example", "", Color.FromHex(a.Item2), true, true, null));
            }

            return list;
        }

        public virtual ResourceDictionary LoadCustomResources(App app, bool authenticated)
        {
            // Reset on every call from the app-wide BackgroundColor resource, so an
            // unauthenticated call undoes an earlier authenticated override; the cast requires
            // that resource to hold a Color.
            _baseResources["SafeAreaColor"] = (Color)App.GetResourceValue("BackgroundColor");
            if (authenticated)
            {
                // Relies on a NegativeColor entry already being in _baseResources, and nothing in
                // this class adds one.
                _baseResources["SafeAreaColor"] = _baseResources["NegativeColor"];
            }

            return _baseResources;
        }

        /// <summary>
        /// The base class supplies no custom styles; only an override returns a dictionary here.
        /// </summary>
        public virtual ResourceDictionary LoadCustomStyles(App app, bool authenticated)
        {
            return null;
        }

        /// <summary>
        /// The base class maps no service to a display name and returns null for any input.
        /// </summary>
        public virtual string GetDisplayServiceName(string service)
        {
            return null;
        }
    }
}
