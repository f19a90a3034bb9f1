/*
 * Shows biometric sign-on terms as an overlay inside a parent AbsoluteLayout and reports the
 * user's choice through a task. ShowTermsDialog must run first, because it stores the completion
 * source, device settings and parent that both button handlers later use. Accepting runs a
 * biometric dialog and passes on its result, while closing reports Canceled; each handler also
 * starts the exit animation.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TouchIDSetupTermsView : StackLayout
    {
        /// <summary>
        /// Completed with TrySetResult, so only the first outcome counts and later attempts are
        /// ignored.
        /// </summary>
        TaskCompletionSource<FingerprintResult> _dialogTask;
        IDeviceSettings _deviceSettings;
        AbsoluteLayout _parent;
        string _fingerPrintLabel;

        public TouchIDSetupTermsView()
        {
            InitializeComponent();

            // Stays hidden until ShowTermsDialog adds and animates it.
            IsVisible = false;
        }

        public Task<FingerprintResult> ShowTermsDialog(AbsoluteLayout parentView, IDeviceSettings deviceSettings)
        {
            _dialogTask = new TaskCompletionSource<FingerprintResult>();
            _deviceSettings = deviceSettings;
            _parent = parentView;
            Margin = new Thickness(0, 0, 0, 0);

            _fingerPrintLabel = _deviceSettings.BiometricLabel;

            lblTitle.Text = _fingerPrintLabel + " Sign On";
            ButtonAcceptTouchID.Text = "Accept " + _fingerPrintLabel + " Sign On";

            lblTermsText.FormattedText = _deviceSettings.GetTermsText();

            // The task is returned before this runs, so callers await the user's choice rather
            // than the view's appearance.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // With no parent to host the overlay, the task fails at once.
                if (parentView == null)
                    _dialogTask.TrySetResult(new FingerprintResult(AuthenticationResult.Failed));
                else
                {
                    // Proportional bounds (0, 0, 1, 1) with AbsoluteLayoutFlags.All make the view
                    // fill the whole parent.
                    parentView.Children.Add(this, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

                    if (Device.Idiom == TargetIdiom.Phone)
                    {
                        // Starts one parent width off to the right, then slides into place over
                        // 300 ms.
                        TranslationX = parentView.Width;
                        IsVisible = true;
                        await this.TranslateTo(0, 0, 300);
                    }
                    else
                    {
                        Opacity = 0;
                        IsVisible = true;
                        await this.FadeTo(1, 300);
                    }
                }
            });

            return _dialogTask.Task;
        }

        public async void OnTouchIDAccept(object sender, EventArgs args)
        {
            var dialog = new TouchIDDialogView();
            string prompt = "Confirm " + _fingerPrintLabel;

            // iOS gets a fixed prompt instead of one built from the biometric label.
            if (Device.OS == TargetPlatform.iOS)
                prompt = "Confirm finger print to continue";

            var result = await dialog.ShowBioMetricDialog(prompt, _deviceSettings, _parent);
            // close is not awaited, so the task completes while the exit animation is still
            // running.
            close();
            _dialogTask.TrySetResult(result);
        }

        public void OnCloseTouchIDTerms(object sender, EventArgs args)
        {
            close();
            _dialogTask.TrySetResult(new FingerprintResult(AuthenticationResult.Canceled));
        }

        async void close()
        {
            if (Device.Idiom == TargetIdiom.Phone)
                await this.TranslateTo(Width, 0, 300);
            else
                await this.FadeTo(0, 300);
            IsVisible = false;
        }
    }
}
