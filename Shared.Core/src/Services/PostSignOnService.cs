/*
 * Runs after sign-on to persist the response attributes marked with the Store action, so that
 * PreSignOnService can read them back under the same key on a later sign-on.
 */
using Autofac.Features.Indexed;
using Newtonsoft.Json;
using Shared.Core.Common;
using Shared.Core.Interfaces;
using static Shared.Core.Models.DeviceSettings;
using Shared.Core.Models.Enums;
using Shared.Core.Service.Response;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    public class PostSignOnService : IPostSignOnService
    {
        private readonly ISession _session;
        private readonly IDeviceSettings _deviceSettings;

        public PostSignOnService(ISession session, IDeviceSettings deviceSetting)
        {
            _session = session;
            _deviceSettings = deviceSetting;
        }

        public virtual async Task<ApiSignOnIDResponse> PerformAsync(ApiSignOnIDResponse response)
        {
            // Attributes must be non-null; the query is lazy and is enumerated again by Any and by
            // serialization.
            var attributes = response.Attributes.Where(x => x.Actions.HasFlag(ApiSignOnIDResponseAttributeAction.Store));

            if(attributes.Any())
            {
                // The attributes are saved as UTF-8 JSON bytes under the AuthAttributes setting
                // key. When no attribute qualifies, nothing is written, so an earlier entry is
                // left as it was.
                _deviceSettings.SaveEntry("AuthAttributes", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(attributes)), DeviceDataStoreType.Setting);
            }

            return response;
        }
    }
}
