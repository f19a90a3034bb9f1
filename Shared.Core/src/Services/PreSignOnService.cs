/*
 * Runs before a sign-on step to restore the attributes that PostSignOnService saved, attaching to
 * the step those whose actions include Return.
 */
using Autofac.Features.Indexed;
using Newtonsoft.Json;
using Shared.Core.Common;
using Shared.Core.Interfaces;
using static Shared.Core.Models.DeviceSettings;
using Shared.Core.Models.Enums;
using Shared.Core.Service.Request;
using Shared.Core.Service.Response;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    public class PreSignOnService : IPreSignOnService
    {
        private ISession _session;
        private readonly IDeviceSettings _deviceSettings;

        public PreSignOnService(ISession session, IDeviceSettings deviceSettings)
        {
            _session = session;
            _deviceSettings = deviceSettings;
        }

        public virtual async Task<SignOnStep> PerformAsync(SignOnStep step)
        {
            // Null here means no attributes are stored, and the step is then returned with its
            // Attributes untouched.
            var attributes = _deviceSettings.GetEntry("AuthAttributes", DeviceDataStoreType.Setting, null);

            if (attributes != null)
            {
                var attributesDeserialized = JsonConvert.DeserializeObject<System.Collections.Generic.IList<ApiSignOnIDResponseAttribute>>(Encoding.UTF8.GetString(attributes));

                // Only Return-flagged attributes are sent. For example, one stored with
                // Store|Return is attached, while one with Store alone stays on the device only.
                step.Attributes = attributesDeserialized.Where(x => x.Actions.HasFlag(ApiSignOnIDResponseAttributeAction.Return)).ToList();
            }

            return step;
        }
    }
}
