/*
 * Start-up settings: feature flags and two integer day values for the review prompt.
 */
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class InitialConfig
    {
        public InitialConfigFeatureFlags FeatureFlags { get; set; }
        public int ReviewPromptDayThreshold { get; set; }
        public int ReviewPromptDayInterval { get; set; }

    }
}
