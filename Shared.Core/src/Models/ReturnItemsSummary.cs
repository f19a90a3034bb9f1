/*
 * Adds daily summary permissions to the return items status.
 */
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class ReturnItemsSummary : ReturnItemsStatus
    {
        public DailySummaryReturnItemsPermission Actions { get; set; }
    }
}
