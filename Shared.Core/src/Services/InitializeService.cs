/*
 * Loads the initial configuration in the background and stores it in the customer settings.
 */
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Resources;

namespace Shared.Core.Services {
	public class InitializeService : IInitializeService {
		readonly ISession _session;
		readonly ICustomerSettings _customerSettings;

		public InitializeService(ISession session, ICustomerSettings customerSettings) {
			_session = session;
			_customerSettings = customerSettings;
		}

		#region IInitialize implementation
		public void Configure() {
			// Fire-and-forget: Configure returns before the request finishes, and a null Item2
			// keeps the previous Config.
			Task.Run(async () => {
				var result = await _session.SendRestApiRequestAsync<Models.InitialConfig>(Urls.InitialConfig, Models.HttpMethod.Get);
				_customerSettings.Config = result.Item2 ?? _customerSettings.Config;
			});
		}

		public virtual bool Initialize()
			=> true;
		#endregion
	}
}
