/*
 * Shows a maintenance message in an overlay, using the session's stored message when present,
 * otherwise checking maintenance status first and falling back to default text.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Shared.Core.Views
{
    public partial class MaintenanceOverlayView : ContentView
    {
        int _logoClickCount;

        public MaintenanceOverlayView()
        {
            InitializeComponent();

            if (App.Current.Session.MaintenanceMessage != null)
            {
                labelMessage.Text = App.Current.Session.MaintenanceMessage;
            }
            else
            {
                // The constructor returns without waiting, so the label stays as the layout
                // defines it until the awaited check finishes and sets the text.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.Session.CheckMaintenanceStatus();
                    labelMessage.Text = App.Current.Session.MaintenanceMessage ?? "We are making our app better for you. Thank you for your patience.";
                });
            }
        }
    }
}
