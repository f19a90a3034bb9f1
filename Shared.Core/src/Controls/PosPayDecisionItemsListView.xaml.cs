/*
 * Code-behind whose only work is building its compiled XAML markup when constructed.
 */
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PosPayDecisionItemsListView
    {
        public PosPayDecisionItemsListView()
        {
            // Creates the elements declared in markup; fields named there stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
