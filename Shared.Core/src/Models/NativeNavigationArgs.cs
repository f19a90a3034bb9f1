/*
 * Carries the page involved in a native navigation, fixed at construction.
 */
using Xamarin.Forms;

namespace Shared.Core.Models
{
    public class NativeNavigationArgs
    {
        public NativeNavigationArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; private set; }
    }
}
