/*
 * Criteria for filtering issued-item summaries: search text, item type, batch key, account keys,
 * range filters on check number, amount and payee, violation keys and statuses.
 */
using Shared.Core.Models.Enums;
using System.Collections.Generic;
using Shared.Core.Models.Common;

namespace Shared.Core.Models
{
    public class PosPayIssuedItemSummaryFilter : BaseModel
    {
        public string QuickSearch { get; set; }
        /// <summary>
        /// One enum value rather than a list; left unset it holds the enum's zero value.
        /// </summary>
        public PosPayIssuedItemSummaryTypeEnum ItemTypes { get; set; }
        public string BatchKey { get; set; }
        public IList<string> AccountKeys { get; set; } = new List<string>();
        public PagerFilter CheckNumber { get; set; } = new PagerFilter();
        public PagerFilter Amount { get; set; } = new PagerFilter();
        public IList<string> ViolationKeys { get; set; } = new List<string>();
        public PagerFilter Payee { get; set; } = new PagerFilter();
        public IList<PosPayIssuedItemSummaryStatusEnum> Status { get; set; } = new List<PosPayIssuedItemSummaryStatusEnum>();
    }
}
