/*
 * Declares a return item search filter view built on BaseSearchFilterView, which holds the
 * filtering behaviour; this class adds only a disposition icon converter for its toggles, and its
 * constructor does nothing.
 */
using Shared.Core.Controls;
using Shared.Core.Converters;
using Shared.Core.Views;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public class ReturnItemsFilterView : BaseSearchFilterView<ReturnItemsFilterViewModel, ReturnItemFilter, ReturnItemDispositionEnum>
    {
        protected override IValueConverter ToggleConverter => new ReturnItemDispositionIconConverter();

        public ReturnItemsFilterView()
        {

        }
    }
}
