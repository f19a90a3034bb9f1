/*
 * Sends diagnostic data and probes the server through the injected session. One call posts a
 * model, one checks connectivity, and one tests content retrieval and reports the outcome through
 * the WebViewFailed and WebViewSuccess events instead of a return value. The layout manager is
 * used only for the send toast.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Resources;
using Shared.Core.Service.Response;

namespace Shared.Core.Services {
	public class DiagnosticsService : IDiagnosticsService {
		readonly ISession _session;
		readonly ILayoutManager _layoutManager;

		public event EventHandler WebViewFailed;
		public event EventHandler WebViewSuccess;

		public DiagnosticsService(ISession session, ILayoutManager layoutManager) {
			_session = session;
			_layoutManager = layoutManager;
		}

		public async Task<object> SendAsync(IDiagnosticData model, bool displayToast, Action<object> callback = null) {
			var response = await _session.SendApiRequestAsync<object>(Urls.DiagnosticsSend, Models.HttpMethod.Post, model);
			if (displayToast)
				_layoutManager.HandleActionedItemResponseToast(Shared.Core.Resources.Strings.ItemSentSuccess, response, callback);
			return response.Item2;
		}

		/// <summary>
		/// Runs the send on the thread pool and bridges it into a TaskCompletionSource, so an
		/// exception faults the returned task rather than staying in the unobserved Task.Run task.
		/// </summary>
		public Task<object> SendAsync(IDiagnosticData model) {
			var taskComplete = new TaskCompletionSource<object>();
			Task.Run(async () => {
				try {
					taskComplete.TrySetResult(await SendAsync(model, false));
				} catch (Exception ex) {
					taskComplete.TrySetException(ex);
				}
			});
			return taskComplete.Task;
		}

		public async Task<object> CheckConnectivityAsync() {
			var result = await _session.SendApiRequestAsync<CheckSessionResponse>(Urls.DiagnosticsConnectivityCheck, Models.HttpMethod.Post, null, 5);
			// Returns a boxed bool: true only when Item1 exists and reports no error.
			return result.Item1 != null && !result.Item1.HasError;
		}

		public async Task CheckContentRetrievalAsync() {
			try {
				var result = await _session.SendRawRequestAsync<Models.Base64>(Urls.DiagnosticsCheckRetrieveContent, Models.HttpMethod.Get, null, 5);
				if (result.Item1.HasError) {
					WebViewFailed?.Invoke(this, null);
				} else {
					WebViewSuccess?.Invoke(this, null);
				}
			} catch {
				WebViewFailed?.Invoke(this, null);
			}
		}
	}
}
