/*
 * Criteria for narrowing check decision items: account keys, search text, range filters on check
 * number, amount and payee, violation keys, and decision states to include.
 */
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class PosPayDecisionItemFilter : BaseModel
    {
        /// <summary>
        /// Every list and range filter starts empty rather than null, so callers can add to it
        /// directly.
        /// </summary>
        public IList<string> AccountKeys { get; set; } = new List<string>();
        public string QuickSearch { get; set; }
        public PagerFilter CheckNumber { get; set; } = new PagerFilter();
        public PagerFilter Amount { get; set; } = new PagerFilter();
        public IList<string> ViolationKeys { get; set; } = new List<string>();
        public PagerFilter Payee { get; set; } = new PagerFilter();
        public IList<PosPayDecisionItemStatus> Decision { get; set; } = new List<PosPayDecisionItemStatus>();
    }
}
