/*
 * Gives the image cache the Key of a CheckImageSource, and a null key for any other source.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class CheckImageCacheKeyFactory : ICacheKeyFactory
    {
        public string GetKey(ImageSource imageSource, object bindingContext)
        {
            var source = imageSource as CheckImageSource;
            return source?.Key;
        }
    }
}
