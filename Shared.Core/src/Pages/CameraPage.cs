/*
 * Full-screen page without a navigation bar for capturing one image face; when capture finishes,
 * OnCompleted resets the layout to portrait and then raises Completed with the captured-image
 * data.
 */
using System;
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Services;
using Xamarin.Forms;

namespace Shared.Core.Pages
{
    public class CameraPage : ContentPage
    {

        public bool IsLegacy { get; set; }

        public event EventHandler<CheckImageCapturedEventArgs> _completed;
        public event EventHandler<CheckImageCapturedEventArgs> Completed
        {
            // Completed forwards subscriptions to the public _completed event, so handlers
            // attached through either one are invoked.
            add { _completed += value; }
            remove { _completed -= value; }
        }

        public ImageFace Face { get; set; }

        public void OnCompleted(CheckImageCapturedEventArgs e)
        {
            AppContainer.Container.Resolve<ILayoutManager>().SetOrientation(DeviceOrientation.Portrait, false);
            _completed?.Invoke(this,e);
        }
        public CameraPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Title = "Take Picture";
        }
    }
}
