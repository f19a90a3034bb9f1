/*
 * Stream image source with a Key that the cache key factory reads.
 */
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class CheckImageSource : StreamImageSource
    {
        public string Key { get; set; }
    }
}
