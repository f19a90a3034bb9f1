/*
 * Collects typed feedback in an editor and sends it through a review service resolved from the app
 * container. While the send is awaited, the editor and send button are disabled and a spinner
 * shows. A successful send closes the hosting content panel.
 */
using Autofac;
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AppFeedback : StackLayout
    {
        IReviewService _reviewService;

        public AppFeedback()
		{
			InitializeComponent ();
            // The container must already be built when this view is constructed.
            _reviewService = AppContainer.Container.Resolve<IReviewService>();
        }

        public void OnClose(object sender, EventArgs e)
        {
            (Parent as Controls.ContentPanel)?.Close();
        }

        public async void OnSendFeedback(object sender, EventArgs e)
        {
            string feedback = editor.Text;
            // Empty or whitespace-only text is silently ignored.
            if (string.IsNullOrWhiteSpace(feedback))
            {
                return;
            }

            // Disabling stops repeated taps from sending duplicates during the await.
            SetIsEnabled(false);
            App.Current.LayoutManager.ShowSpinner(timeout: 15);
            bool succeeded = await _reviewService.SendFeedback(feedback);
            App.Current.LayoutManager.HideSpinner();
            if (succeeded)
            {
                // On failure the panel stays open with the text kept for a retry.
                OnClose(null, null);
            }
            SetIsEnabled();
        }
        
        private void SetIsEnabled(bool isEnabled = true)
        {
            editor.IsEnabled = isEnabled;
            buttonSend.IsEnabled = isEnabled;
        }
    }
}
