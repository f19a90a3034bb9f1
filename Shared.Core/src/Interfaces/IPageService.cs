/*
 * Declares stack navigation by page type, where T must derive from ContentPage and args default to
 * null. Animation defaults to true everywhere except PopToRootAsync, which takes no flag.
 */
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IPageService
    {
        Task PushAsync<T>(object[] args = null, bool animated = true) where T : ContentPage;
        Task PushModalAsync<T>(object[] args = null, bool animated = true) where T : ContentPage;
        Task PopAsync(bool animated = true);
        Task PopModalAsync(bool animated = true);
        Task PopToRootAsync();
        Task<bool> DisplayAlert(string title, string message, string ok, string cancel);
        Task<string> DisplayActionSheet(string message, string cancelButton, string destructionButton, params string[] buttons);
    }
}
