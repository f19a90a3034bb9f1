/*
 * Compiled-XAML content view for the ACH pre-authorization add/edit view model, with a fixed
 * title.
 */
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AchPosPayPreAuthItemAddEditView : BaseContentView<AchPosPayPreAuthItemAddEditViewModel>
    {
        public AchPosPayPreAuthItemAddEditView() : base(false)
        {
            Title = "New ACH Pre-Authorization";
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
