/*
 * Declares the diagnostic report and the service that sends it and checks connectivity and content
 * retrieval. A report holds a fixed set of platform fields plus a list of name/value entries added
 * through AddProperty.
 */
using System;
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IDiagnosticData
    {
        string Platform { get; set; }
        string AppVersion { get; set; }
        string OsVersion { get; set; }
        string DeviceType { get; set; }
        System.Collections.Generic.IList<IDiagnosticEntry> AdditionalProperties { get; }

        void AddProperty(string name, string value);
    }

    public interface IDiagnosticEntry
    {
        string Name { get; set; }
        string Value { get; set; }
    }

    public interface IDiagnosticsService
    {
        event EventHandler WebViewFailed;
        event EventHandler WebViewSuccess;
        /// <summary>
        /// Only this overload takes the toast flag and an optional callback; both overloads return
        /// Task&lt;object&gt;.
        /// </summary>
        Task<object> SendAsync(IDiagnosticData model, bool displayToast, Action<object> callback = null);
        Task<object> SendAsync(IDiagnosticData model);
        Task<object> CheckConnectivityAsync();
        Task CheckContentRetrievalAsync();
    }
}
