/*
 * Per-account batch totals: the account, an item count and a summed amount.
 */
namespace Shared.Core.Models
{
    public class PosPayIssuedItemBatchSummary : BaseModel
    {
        public Account Account { get; set; }
        public int TotalCount { get; set; }
        public decimal TotalAmount { get; set; }
    }
}
