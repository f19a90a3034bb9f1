/*
 * Results of device initialization: cookie name, maintenance and app-update status with texts, a
 * token validation flag, extra hosts, feature flags and review-prompt day settings.
 * DeviceVersionInfo pairs a command id with display text, a URL and a name.
 */
using Shared.Core.Models.Enums;

namespace Shared.Core.Service.Response
{
    public class DeviceInitializeResponse
    {
        public string CookieName { get; set; }

        public int MaintenanceStatus { get; set; }

        public string MaintenanceText { get; set; }

        public int AppUpdateStatus { get; set; }

        public string AppUpdateStatusText { get; set; }

        public byte ValidateToken { get; set; }

        public string[] AdditionalHosts { get; set; }

        public InitialConfigFeatureFlags FeatureFlags { get; set; }

        public int ReviewPromptDayThreshold { get; set; }

        public int ReviewPromptDayInterval { get; set; }
    }

    public class DeviceVersionInfo
    { 
		public int CommandId { get; set; }
		public string DisplayText { get; set; }
		public string Url { get; set; }
		public string Name { get; set; }
	} 
}
