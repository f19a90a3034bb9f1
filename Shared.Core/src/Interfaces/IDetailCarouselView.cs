/*
 * Detail view that can be given a DataTemplate; the template parameter defaults to null.
 */
using Xamarin.Forms;

namespace Shared.Core.Interfaces
{
    public interface IDetailCarouselView<out TViewModel> : IDetailView<TViewModel> where TViewModel : class
    {
        void SetDataTemplate(DataTemplate template = null);
    }
}
