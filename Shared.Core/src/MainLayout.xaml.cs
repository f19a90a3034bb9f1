/*
 * Root layout that decides what to show each time it appears. If the layout manager reports it is
 * not initialized, it clears the session cookie and installs a new sign-on view whose dependencies
 * come from the application container. Otherwise it only requests portrait orientation.
 */
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Views.Common;
using Xamarin.Forms;

namespace Shared.Core
{
    public class MainLayout : BaseMainLayout
    {
        private readonly ILayoutManager _layoutManager;
        private readonly IDeviceHelper _deviceHelper;

        static bool IsPortrait(ContentPage p)
        {
            return p.Width < p.Height;
        }

        public MainLayout(ISession session, ILayoutManager layoutManager, IDeviceHelper deviceHelper) : base(session, layoutManager, deviceHelper)
        {
            _layoutManager = layoutManager;
            _deviceHelper = deviceHelper;
        }

        protected override void OnAppearing()
        {
            if (!_layoutManager.IsInitialized)
            {
                // since we are resetting to the sign in page
                // we need to wipe out any session cookies
                _deviceHelper.ClearSessionCookie();
                // The sign-on view's dependencies are resolved from AppContainer.Container here,
                // not taken from this class's fields.
                _layoutManager.InitializeContent(new Views.SignOnView(AppContainer.Container.Resolve<ICustomerSettings>(),
                    AppContainer.Container.Resolve<ILayoutManager>(),
                    AppContainer.Container.Resolve<IDeviceSettings>(),
                    AppContainer.Container.Resolve<IDeviceHelper>(),
                    AppContainer.Container.Resolve<IDiagnosticsService>(),
                    AppContainer.Container.Resolve<ISession>()));
            }
            else
            {
                // An initialized layout keeps its current content, and appearing again only sets
                // portrait orientation.
                _layoutManager.SetOrientation(DeviceOrientation.Portrait, false);
            }
        }
    }
}
