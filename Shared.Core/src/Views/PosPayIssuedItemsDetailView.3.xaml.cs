using Xamarin.Forms;
using Shared.Core.ViewModels;

namespace Shared.Core.Views
{
	public partial class PosPayIssuedItemsDetailView : BaseDetailCarouselView<PosPayIssuedItemsDetailViewModel>
	{
		public PosPayIssuedItemsDetailView ()
		{
			InitializeComponent ();

			// Runs after InitializeComponent so the XAML-declared elements already exist.
			BackToTab();
		}
	}
}
