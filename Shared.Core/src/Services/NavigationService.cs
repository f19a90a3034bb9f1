using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Xamarin.Forms;

namespace Shared.Core.Services
{
    /// <summary>
    /// Pushes onto the navigation stack of the application's main page (the NavigationPage set up
    /// by App).
    /// </summary>
    public class NavigationService : INavigationService
    {
        public Task PushAsync(Page page, bool animated = false)
        {
            return Application.Current.MainPage.Navigation.PushAsync(page, animated);
        }
    }
}
