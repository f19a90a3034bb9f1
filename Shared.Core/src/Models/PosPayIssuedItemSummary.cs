/*
 * Carries batch figures (total, item and failed counts, batch and file names) beside single-item
 * fields (account, check number, amount, date), with a type and a summary status.
 */
using System;
using Shared.Core.Models.Enums;
using Shared.Core.Validators;

namespace Shared.Core.Models
{
    public class PosPayIssuedItemSummary : BaseListItemModel
    {
        /// <summary>
        /// The batch figures are nullable, so a row lacking them holds null rather than zero.
        /// </summary>
        public decimal? BatchTotal { get; set; }
        public int? BatchItemCount { get; set; }
        public int? BatchFailedCount { get; set; }
        public EnumKeyLabelModel<PosPayIssuedItemSummaryTypeEnum> ItemType { get; set; } = new EnumKeyLabelModel<PosPayIssuedItemSummaryTypeEnum>();
        public string BatchName { get; set; }
        public string BatchFileName { get; set; }
        public Account Account { get; set; }
        public string CheckNumber { get; set; }
        public decimal? Amount { get; set; }
        public DateTime? ItemDate { get; set; }
        public EnumValueGlyphModel<PosPayIssuedItemSummaryStatusEnum> SummaryStatus { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemSummaryStatusEnum>();
    }
}
