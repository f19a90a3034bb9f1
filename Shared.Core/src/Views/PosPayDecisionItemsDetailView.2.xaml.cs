using Shared.Core.Models.Dtos.PosPay;
using Shared.Core.Services;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
	public partial class PosPayDecisionItemsDetailView : BaseDetailCarouselView<PosPayDecisionItemsDetailViewModel>
    {
	}
}
