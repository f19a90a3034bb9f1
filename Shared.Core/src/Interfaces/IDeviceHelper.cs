/*
 * Declares the platform services that shared code asks of the device: identity and user agent,
 * proxy, session cookie, network and camera state, orientation, screen geometry, keyboard, and
 * handing tasks off to mail, phone, other apps or the store. NetworkStatus supplies the values
 * that its NetworkStatus property reports.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Views;
using Xamarin.Forms;
using Shared.Core.Controls;
using System.Net;

namespace Shared.Core.Interfaces
{
    public enum NetworkStatus
    {
        /// <summary>
        /// Both offline states are negative, while Airplane and Available are positive, so
        /// comparing against Unknown (0) separates them; Available is 10, not 2.
        /// </summary>
        AirplaneOrOffline = -2,
        Offline = -1,
        Unknown = 0,
        Airplane = 1,
        Available = 10
    }

    public interface IDeviceHelper
    {
        string AppIdentifier { get; }
        string GetUserAgent();
        IDiagnosticData GetDiagnosticData();
        string GetDeviceId();
        IWebProxy GetWebProxy();
        void ForceOrientation(DeviceOrientation deviceOrientation);
        DeviceOrientation GetOrientation();
        void SetSessionCookie();
        void ClearSessionCookie();
        NetworkStatus NetworkStatus { get; }
        CameraStatus CameraStatus { get; }
        void OpenMailClient(BridgeActionTask task);
        Task<bool> OpenApp(BridgeActionTask task);
        void OpenAppStore(BridgeActionTask task);
        void CallPhoneNumber(BridgeActionTask task);
        Thickness GetWindowSafeOffsets();
        Size GetDisplayMetrics();
        void DismissKeyboard();
        event EventHandler<OrientationChangeEventArgs> OrientationChanged;
        Task<bool> AuthorizeCameraUseAsync(Action callback = null);
        bool IsScreenReaderActive { get; }
    }
}
