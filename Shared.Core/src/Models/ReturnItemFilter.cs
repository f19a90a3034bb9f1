/*
 * Criteria for filtering return items: search text, remitter account text, deposit account keys,
 * return reason keys, range filters on check number and amount, deposit and return date ranges,
 * and dispositions.
 */
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class ReturnItemFilter : BaseModel
    {
        public string QuickSearch { get; set; }
        public string RemitterAccount { get; set; }
        /// <summary>
        /// Every list, range and date range starts as an empty instance rather than null.
        /// </summary>
        public IList<string> DepositAccountKeys { get; set; } = new List<string>();
        public IList<string> ReturnReasons { get; set; } = new List<string>();
        public PagerFilter CheckNumber { get; set; } = new PagerFilter();
        public PagerFilter Amount { get; set; } = new PagerFilter();
        public DatePagerFilter DepositDate { get; set; } = new DatePagerFilter();
        public DatePagerFilter ReturnDate { get; set; } = new DatePagerFilter();
        public IList<ReturnItemDispositionEnum> Dispositions { get; set; } = new List<ReturnItemDispositionEnum>();
    }
}
