/*
 * Criteria for narrowing ACH decision items: account keys, free-text search, range filters on
 * check number, amount and payee, violation keys, and the decision states to include.
 */
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class AchPosPayDecisionItemFilter : BaseModel
    {
        /// <summary>
        /// Every list and range filter starts as an empty instance rather than null, so callers can
        /// add to it directly.
        /// </summary>
        public IList<string> AccountKeys { get; set; } = new List<string>();
        public string QuickSearch { get; set; }
        public PagerFilter CheckNumber { get; set; } = new PagerFilter();
        public PagerFilter Amount { get; set; } = new PagerFilter();
        public IList<string> ViolationKeys { get; set; } = new List<string>();
        public PagerFilter Payee { get; set; } = new PagerFilter();
        public IList<AchPosPayDecisionItemStatusEnum> Decision { get; set; } = new List<AchPosPayDecisionItemStatusEnum>();
    }
}
