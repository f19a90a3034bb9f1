/*
 * Declares a style resource dictionary that also skips build-time XAML compilation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Themes
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class BaseStyles : ResourceDictionary
    {
        public BaseStyles()
        {
        }
    }
}
