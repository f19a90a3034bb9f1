/*
 * Sets the page title, builds the compiled XAML, then hands the carousel control to the generic
 * base detail page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CarouselView.FormsPlugin.Abstractions;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AchPosPayDecisionItemsDetailView : BaseDetailCarouselView<ViewModels.AchPosPayDecisionItemsDetailViewModel>
    {
        public AchPosPayDecisionItemsDetailView()
        {
            Title = "ACH Decision Detail";

            // Runs before SetCarouselView so the layout is built before the carousel is passed on.
            InitializeComponent();

            SetCarouselView(CarouselView);
        }
    }
}
