/*
 * Wraps the return items summary with one display string that shows the TextResources default
 * until DidInit is set, then the item count with thousands separators.
 */
using Shared.Core.Models;
using Shared.Core.Resources;

namespace Shared.Core.ViewModels
{
    public class ReturnItemsSummaryViewModel : ReturnItemsSummary
    {
        public bool DidInit;

        public string ItemCountPlaceholder
        {
            get
            {
                return DidInit ? ItemCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }
    }
}
