/*
 * Backs a XAML resource dictionary, loading its markup on construction.
 */
using Xamarin.Forms;

namespace Shared.Core.Resources.DataTemplates
{
    public partial class IssuedItemsResources : ResourceDictionary
    {
        public IssuedItemsResources()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
