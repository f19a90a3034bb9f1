/*
 * Combines batch fields (total, item count, batch and file names, department) with single-item
 * fields (account, check number, amount, date, payees) and shared type, status, approvals, account
 * summaries, creation audit and permitted actions.
 */
using System.Collections.Generic;
using Shared.Core.Models.Enums;
using Shared.Core.Validators;

namespace Shared.Core.Models
{
    public class PosPayIssuedItemBatch : BaseModel
    {
        public PosPayIssuedItemPermission Actions { get; set; }
        public EnumKeyLabelModel<PosPayIssuedItemTypeEnum> ItemType { get; set; } = new EnumKeyLabelModel<PosPayIssuedItemTypeEnum>();
        public EnumValueGlyphModel<PosPayIssuedItemStatusEnum> Status { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemStatusEnum>();
        public EnumValueGlyphModel<PosPayIssuedItemSummaryStatusEnum> SummaryStatus { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemSummaryStatusEnum>();
        /// <summary>
        /// Total and ItemCount are nullable, so an unset value is null rather than zero.
        /// </summary>
        public decimal? Total { get; set; }
        public int? ItemCount { get; set; }
        public string BatchName { get; set; }
        public string FileName { get; set; }
        public string Department { get; set; }
        public AuditAction Created { get; set; }
        public Account Account { get; set; }
        public string CheckNumber { get; set; }
        public decimal? Amount { get; set; }
        public System.DateTime? ItemDate { get; set; }
        public string Payee1 { get; set; }
        public string Payee2 { get; set; }
        /// <summary>
        /// AccountSummaries and Approvals start as empty lists, and the type and status objects as
        /// new instances, so none is null until a caller assigns null.
        /// </summary>
        public IList<AccountSummary> AccountSummaries { get; set; } = new List<AccountSummary>();
        public IList<AuditAction> Approvals { get; set; } = new List<AuditAction>();
        public EnumValueGlyphModel<PosPayIssuedItemProcessedStatusEnum> ProcessedStatus { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemProcessedStatusEnum>();
    }
}
