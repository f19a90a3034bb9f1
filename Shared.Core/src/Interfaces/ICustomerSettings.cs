/*
 * Per-customer configuration contract. It holds feature switches for sign-in options and
 * biometrics, environment and server lists, cookie and configuration models, and device settings.
 * It also has methods that load resource and style dictionaries for the app depending on whether
 * the user is authenticated.
 */
using System.Collections.Generic;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
    public interface ICustomerSettings
    {
        InitialConfig Config { get; set; }
        bool EnableBioMetricLogin { get; set; }
        bool EnableSavedUser { get; set; }
        bool EnableSolviNia { get; set; }
        string DefaultEnvironment { get; set; }

        string DefaultCookieName { get; set ; }
        AppCenterConfigModel AppCenterConfig { get; set; }
        /// <summary>
        /// Environments and ServerWhiteList have no setters, but a caller holding the returned List
        /// can still add or remove entries.
        /// </summary>
        List<EnvironmentDefinition> Environments { get; }
        List<string> ServerWhiteList { get; }

        List<EnvironmentDefinition> GetAvailableEnvironments();
        ResourceDictionary LoadCustomResources(App app, bool authenticated);
        ResourceDictionary LoadCustomStyles(App app, bool authenticated);
        string GetDisplayServiceName(string service);
        IDeviceSettings DeviceSettings { get; set; }

        bool EnableSignInCustomerService { get; set; }

        /// <summary>
        /// EnableSignInLocations is get-only, unlike the other sign-in switches.
        /// </summary>
        bool EnableSignInLocations { get; }
        bool EnableSignInEnroll { get; set; }
        bool EnableSignInForgotPassword { get; set; }
        bool EnableSwapUsers { get; set; }

        string SignInFooterText { get; set; }

        bool EnableSignInAds { get; set; }

        BridgeAction InitialViewBridge { get; set; }

        string SignInLocationsUrl { get; set; }
        NameConvention ACHPreAuthObjectName { get; set; }

        bool EnableACHPreAuthFilterBar { get; set; }
    }
}
