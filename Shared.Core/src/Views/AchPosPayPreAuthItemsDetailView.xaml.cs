/*
 * Detail page that shows items in a carousel, titled "ACH Pre-Auth Detail" and bound to its XAML
 * carousel through the shared base view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.ViewModels;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AchPosPayPreAuthItemsDetailView : BaseDetailCarouselView<AchPosPayPreAuthItemsDetailViewModel>
    {
        public AchPosPayPreAuthItemsDetailView()
        {
            Title = "ACH Pre-Auth Detail";

            InitializeComponent();
            // Must follow InitializeComponent, which assigns the XAML-named CarouselView field;
            // before that call it is still null.
            SetCarouselView(CarouselView);
        }
    }
}
