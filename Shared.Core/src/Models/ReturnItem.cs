/*
 * A returned deposit item: account, check number, amount, reason, remitter, deposit and return
 * dates, store number, user and optional fields, trace number, extra data, disposition and image
 * key. ReturnItemDisposition is an enum toggle value/glyph model with nothing added.
 */
using Shared.Core.Models.Enums;
using System;

namespace Shared.Core.Models
{
    public class ReturnItem : BaseListItemModel
    {
        public Account DepositAccount { get; set; }
        public string CheckNumber { get; set; }
        public decimal Amount { get; set; }
        public ReturnReason ReturnReason { get; set; }
        /// <summary>
        /// An object here, while ReturnItemFilter matches RemitterAccount as a plain string.
        /// </summary>
        public RemitterAccount RemitterAccount { get; set; }
        public string Remitter { get; set; }
        public DateTime DepositDate { get; set; }
        public DateTime ReturnDate { get; set; }
        public string StoreNumber { get; set; }
        public string UserData1 { get; set; }
        public string UserData2 { get; set; }
        public string UserData3 { get; set; }
        public string UserData4 { get; set; }
        public string TraceNumber { get; set; }
        public string OptionalField4 { get; set; }
        public string OptionalField6 { get; set; }
        public string AdditionalData { get; set; }
        public ReturnItemDisposition Disposition { get; set; }
        public string ImageKey { get; set; }
    }

    public class ReturnItemDisposition : EnumToggleValueGlyphModel<ReturnItemDispositionEnum>
    {

    }
}
