/*
 * Wraps one Page to show alerts and action sheets and to push or pop pages on its Navigation
 * stack; pushed pages are built by reflection from a type argument.
 */
using Shared.Core.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Shared.Core.ViewModels.Pages
{
    public class PageService : IPageService
    {
        Page MainPage { get; set; }

        public PageService(Page mainPage)
        {
            MainPage = mainPage;
        }

        public async Task<string> DisplayActionSheet(string message, string cancelButton, string destructionButton, params string[] buttons)
        {
            return await MainPage.DisplayActionSheet(message, cancelButton, destructionButton, buttons);
        }

        public async Task<bool> DisplayAlert(string title, string message, string ok, string cancel)
        {
            // With no cancel text, shows a one-button alert and reports true once it is dismissed.
            if (string.IsNullOrEmpty(cancel))
            {
                await MainPage.DisplayAlert(title, message, ok);
                return true;
            }

            // With both buttons, returns true for ok and false for cancel.
            return await MainPage.DisplayAlert(title, message, ok, cancel);
        }

        public async Task PopAsync(bool animated = true)
        {
            await MainPage.Navigation.PopAsync(animated);
        }

        public async Task PopModalAsync(bool animated = true)
        {
            await MainPage.Navigation.PopModalAsync(animated);
        }

        public async Task PopToRootAsync()
        {
            await MainPage.Navigation.PopToRootAsync();
        }

        public async Task PushAsync<T>(object[] args = null, bool animated = true) where T : ContentPage
        {
            // Picks the constructor of T that matches args; null args selects the parameterless
            // one, and no match makes Activator throw.
            var page = System.Activator.CreateInstance(typeof(T), args) as T;
            await MainPage.Navigation.PushAsync(page, animated);
        }

        public async Task PushModalAsync<T>(object[] args = null, bool animated = true) where T : ContentPage
        {
            var page = System.Activator.CreateInstance(typeof(T), args) as T;
            await MainPage.Navigation.PushModalAsync(page, animated);
        }
    }
}
