using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class PosPayDecisionItemsDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate HasPayeeTemplate { get; set; }
        public DataTemplate NoPayeeTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Assumes the container is a ListView whose parent's BindingContext is a
            // PosPayDecisionItemsViewModel; any other host throws an InvalidCastException.
            var initialData = ((PosPayDecisionItemsViewModel) ((ListView) container).Parent.BindingContext).InitialData;
            var decisionItem = (PosPayDecisionItem) item;

            // For non-bank account PP (Credit Card, Check 86, Check 87),
            // we don't show payee info on the PosPayStatusCell, the row becomes
            // shallower and it is not shown. The formatting of the image gets cut off.
            if (initialData == null ||
                !initialData.UiOptions.HasFlag(PosPayUiOption.DecisionShowPresentedPayee)
                && !initialData.UiOptions.HasFlag(PosPayUiOption.DecisionShowIssuedPayee))
            {
                return NoPayeeTemplate;
            }

            return HasPayeeTemplate;
        }
    }
}
