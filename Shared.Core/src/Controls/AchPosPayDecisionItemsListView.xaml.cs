/*
 * Code-behind for a XAML-defined view whose only behaviour is loading its compiled markup.
 */
using Shared.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AchPosPayDecisionItemsListView : ContentView
    {
        public AchPosPayDecisionItemsListView()
        {
            // Creates the elements declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
