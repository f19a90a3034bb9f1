/*
 * Code-behind for a Xamarin.Forms view whose visual content is declared in its paired XAML markup.
 */
using Shared.Core.Data;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Shared.Core.Resources.DataTemplates;
using Shared.Core.Services;
using Shared.Core.Models;

namespace Shared.Core.Controls
{
    public partial class PosPayIssuedItemsBatchListView : ContentView
    {
        public PosPayIssuedItemsBatchListView()
        {
            // Builds the XAML-declared children; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
