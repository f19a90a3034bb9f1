/*
 * Xamarin.Forms view whose constructor just builds its layout from the paired XAML.
 */
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public partial class PosPayIssuedItemsListView : ContentView
    {
        public PosPayIssuedItemsListView()
        {
            // Without this call, the controls declared in XAML are never created.
            InitializeComponent();
        }
    }
}
