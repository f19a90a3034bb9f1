using System.Threading.Tasks;
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
    /// <summary>
    /// Pushes full-screen pages (such as the camera) over the app's navigation page.
    /// </summary>
    public interface INavigationService
    {
        Task PushAsync(Page page, bool animated = false);
    }
}
