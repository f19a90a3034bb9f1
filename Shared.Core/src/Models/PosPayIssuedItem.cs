/*
 * One issued check for positive pay as an editable, bindable model: permitted actions, account
 * choices and the chosen account, check number, amount, type, three status values, department,
 * batch details, date, two payee lines, approvals, creation audit, file name, and validation and
 * edit-tracking flags.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models.Enums;
using Shared.Core.Validators;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Shared.Core.Models
{
    public class PosPayIssuedItem : BaseListItemModel, IValidatableObject, IBindableObject, INotifyPropertyChanged
    {
        public PosPayIssuedItemPermission Actions { get; set; }
        public IList<Account> AccountSummaries { get; set; }
        public Account Account { get; set; }
        public string CheckNumber { get; set; }
        public decimal? Amount { get; set; }
        public bool Deleted { get; set; }
        /// <summary>
        /// ItemType and the status objects start as new instances and Approvals as an empty list,
        /// so none is null until a caller assigns null.
        /// </summary>
        public EnumKeyLabelModel<PosPayIssuedItemTypeEnum> ItemType { get; set; } = new EnumKeyLabelModel<PosPayIssuedItemTypeEnum>();
        public EnumValueGlyphModel<PosPayIssuedItemStatusEnum> Status { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemStatusEnum>();
        public EnumValueGlyphModel<PosPayIssuedItemProcessedStatusEnum> ProcessedStatus { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemProcessedStatusEnum>();
        public EnumValueGlyphModel<PosPayIssuedItemSummaryStatusEnum> SummaryStatus { get; set; } = new EnumValueGlyphModel<PosPayIssuedItemSummaryStatusEnum>();
        public string Department { get; set; }
        public string BatchFileName { get; set; }
        public string BatchName { get; set; }
        public DateTime? ItemDate { get; set; }
        public string Payee1 { get; set; }
        public string Payee2 { get; set; }
        public IList<AuditAction> Approvals { get; set; } = new List<AuditAction>();
        public AuditAction Created { get; set; }
        /// <summary>
        /// A new item starts valid and not dirty, so Pristine is true; Pristine is computed from
        /// Dirty and cannot be set itself.
        /// </summary>
        public bool Valid { get; set; } = true;
        public bool Dirty { get; set; }
        public bool Pristine => !Dirty;
        public string FileName { get; set; }

        #region IBindableObject
        /// <summary>
        /// Forwards the interface property to the base BindingContext, so both names share one
        /// value.
        /// </summary>
        object IBindableObject.BindingContext { get => base.BindingContext; set => base.BindingContext = value; }
        #endregion
    }
}
