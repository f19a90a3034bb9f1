using System.Linq;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Class PosPayIssuedItemsBatchSummaryFilterView.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PosPayIssuedItemsBatchSummaryFilterView : PosPayIssuedItemsSummaryFilterView
    {
        /// <summary>
        /// The batch summary filter uses the same view as the summary filter but shows no add
        /// button.
        /// </summary>
        protected override bool HasAddButton => false;
    }

    /// <summary>
    /// Class IssuedItemsDataTemplateSelector.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.DataTemplateSelector" />
    public class IssuedItemsDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the issued item template.
        /// </summary>
        /// <value>The issued item template.</value>
        public DataTemplate IssuedItemTemplate { get; set; }

        /// <summary>
        /// Gets or sets the batch issued item template.
        /// </summary>
        /// <value>The batch issued item template.</value>
        public DataTemplate BatchIssuedItemTemplate { get; set; }

        /// <summary>
        /// When implemented by a deriving class, returns a <see cref="T:Xamarin.Forms.DataTemplate" />, based on logic present in the
        /// derived class.
        /// </summary>
        /// <param name="item">The data object for which to select a template. This should be defined as
        /// an object before passing it as a parameter.</param>
        /// <param name="container">The container in which the bound data object will be displayed.
        /// This will typically be a <see cref="T:Xamarin.Forms.ListView" /> or <see cref="T:Xamarin.Forms.TableView" /> control.</param>
        /// <returns>The data template to use for displaying the bound item.</returns>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The cast throws for any item that is not a PosPayIssuedItemSummary, so this selector
            // suits only lists bound to those summaries.
            var posPayIssuedItemSummaryTypeEnum = ((PosPayIssuedItemSummary) item).ItemType.Id;
            // HasFlag is true when every bit of the item's type is also set in AllIndividual. A
            // type that shares only some bits with AllIndividual gets the batch template. A type
            // of zero always matches and gets the individual template.
            if (PosPayIssuedItemSummaryTypeEnum.AllIndividual.HasFlag(posPayIssuedItemSummaryTypeEnum))
                return IssuedItemTemplate;
            return BatchIssuedItemTemplate;
        }
    }

    /// <summary>
    /// Class IssuedItemsHeaderDataTemplateSelector.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.DataTemplateSelector" />
    public class IssuedItemsHeaderDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the issued item template.
        /// </summary>
        /// <value>The issued item template.</value>
        public DataTemplate IssuedItemTemplate { get; set; }

        /// <summary>
        /// Gets or sets the batch issued item template.
        /// </summary>
        /// <value>The batch issued item template.</value>
        public DataTemplate BatchIssuedItemTemplate { get; set; }

        /// <summary>
        /// When implemented by a deriving class, returns a <see cref="T:Xamarin.Forms.DataTemplate" />, based on logic present in the
        /// derived class.
        /// </summary>
        /// <param name="item">The data object for which to select a template. This should be defined as
        /// an object before passing it as a parameter.</param>
        /// <param name="container">The container in which the bound data object will be displayed.
        /// This will typically be a <see cref="T:Xamarin.Forms.ListView" /> or <see cref="T:Xamarin.Forms.TableView" /> control.</param>
        /// <returns>The data template to use for displaying the bound item.</returns>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Issued is the fallback for items that are neither a grouping nor a summary, so those
            // items get whichever template Issued maps to below.
            var posPayIssuedItemSummaryTypeEnum = PosPayIssuedItemSummaryTypeEnum.Issued;
            if (item is Grouping<string, PosPayIssuedItemSummary> grouping)
            {
                // The group header takes its layout from the first item only, so a group is
                // expected to hold items of one kind. An empty group makes FirstOrDefault return
                // null, and reading ItemType then throws.
                posPayIssuedItemSummaryTypeEnum = grouping.Items.FirstOrDefault().ItemType.Id;
            }
            else
            {
                if (item is PosPayIssuedItemSummary issuedItemSummary)
                {
                    posPayIssuedItemSummaryTypeEnum = issuedItemSummary.ItemType.Id;
                }
            }

            // The header uses the same HasFlag test as the row selector, so headers and rows stay
            // in step as long as both tests match.
            if (PosPayIssuedItemSummaryTypeEnum.AllIndividual.HasFlag(posPayIssuedItemSummaryTypeEnum))
                return IssuedItemTemplate;
            return BatchIssuedItemTemplate;
        }
    }

}
