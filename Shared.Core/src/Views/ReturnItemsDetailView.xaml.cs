/*
 * Builds the returned-item detail page as a carousel bound to ReturnItemsDetailViewModel, with
 * rotation disabled and a fixed title.
 */
using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReturnItemsDetailView : BaseDetailCarouselView<ReturnItemsDetailViewModel>
	{
		public ReturnItemsDetailView()
		{
            CanRotate = false;
            Title = "Returned Item Detail";
			InitializeComponent();
            // Called after InitializeComponent, which loads the page's XAML markup.
            SetCarouselView(CarouselView);
		}
	}
}
