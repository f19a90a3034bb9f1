/*
 * Shows an in-app overlay for biometric sign-in when the device has no system prompt of its own,
 * and turns the platform callback into an awaitable result. ShowBioMetricDialog creates a new
 * completion source, optionally adds this view to the parent layout, then starts authentication.
 * The callback and the cancel handler both end in Close, which removes the overlay and completes
 * the task. IsVisible also acts as the flag that says whether the overlay is showing.
 */
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public partial class TouchIDDialogView : AbsoluteLayout
    {
        TaskCompletionSource<FingerprintResult> _dialogTask;
        IDeviceSettings _deviceSettings;
        AbsoluteLayout _parent;

        public TouchIDDialogView()
        {
            InitializeComponent();
            IsVisible = false;
        }

        public Task<FingerprintResult> ShowBioMetricDialog(string title, IDeviceSettings deviceSettings, AbsoluteLayout parentView)
        {
            _dialogTask = new TaskCompletionSource<FingerprintResult>();
            _deviceSettings = deviceSettings;

            _parent = parentView;

            if (!_deviceSettings.HasBioMetricUI)
            {
                TouchIDTitle.Text = title;
                TouchIDIcon.Text = deviceSettings.BioMetricIcon;
                IsVisible = true;
                // The proportional rectangle 0,0,1,1 with AbsoluteLayoutFlags.All makes the
                // overlay cover the whole parent.
                parentView.Children.Add(this, new Rectangle(0d, 0d, 1d, 1d), AbsoluteLayoutFlags.All);
            }
            _deviceSettings.AuthenticateBiometric(title, (AuthenticationResult callbackresult, byte[] data, byte[] token) =>
            {
                // While the overlay is showing, a failed attempt only shows an error and keeps
                // waiting. Without the overlay, any result completes the task at once.
                if (IsVisible)
                {
                    var result = new FingerprintResult(callbackresult, data, token);

                    if (result.AuthenticateResult == AuthenticationResult.Failed)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SetErrorText("Fingerprint Failed. Please try again.");
                        });
                    }
                    else
                    {
                        Close(result);
                    }
                }
                else
                {
                    Close(new FingerprintResult(callbackresult, data, token));
                }
            });

            return _dialogTask.Task;
        }

        void Close(FingerprintResult result)
        {
            if (IsVisible)
            {
                IsVisible = false;
                _parent.Children.Remove(this);
            }

            // TrySetResult turns a second completion, such as a cancel after a result, into a
            // no-op instead of an exception.
            _dialogTask.TrySetResult(result);
        }

        async void SetErrorText(string errorText)
        {
            TouchIDError.Text = errorText;
            // The message is cleared after two seconds.
            await Task.Delay(2000);
            TouchIDError.Text = "";
        }

        public void CancelTouchLogin(object sender, System.EventArgs args)
        {
            // Stops the platform prompt, then completes the task as Canceled with no data or
            // token.
            _deviceSettings.CancelAuthenticateBioMetric();
            Close(new FingerprintResult(AuthenticationResult.Canceled, null, null));
        }
    }
}
