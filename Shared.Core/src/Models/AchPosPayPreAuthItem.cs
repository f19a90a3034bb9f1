/*
 * One ACH pre-authorization as an editable, bindable model: account, company, optional maximum
 * amount and expiration date, status, creation audit, deletion flag, actions, and validation and
 * edit-tracking flags.
 */
using System;
using System.ComponentModel;
using Shared.Core.Interfaces;
using Shared.Core.Models.Enums;
using Shared.Core.Validators;

namespace Shared.Core.Models
{
    public class AchPosPayPreAuthItem : BaseListItemModel, IValidatableObject, IBindableObject, INotifyPropertyChanged
    {
        public Account Account { get; set; }
        public Company Company { get; set; } = new Company();
        public decimal? MaxAmount { get; set; }
        public bool NoMaxAmount { get; set; }
        /// <summary>
        /// Stores nothing itself and is always the inverse of NoMaxAmount; neither flag clears
        /// MaxAmount.
        /// </summary>
        public bool HasMaxAmount
        {
            get { return !NoMaxAmount; }
            set { NoMaxAmount = !value; }
        }
        public bool NoExpirationDate { get; set; }
        /// <summary>
        /// Same inversion over NoExpirationDate; ExpirationDate keeps its value whichever flag is
        /// set.
        /// </summary>
        public bool HasExpirationDate
        {
            get { return !NoExpirationDate; }
            set { NoExpirationDate = !value; }
        }
        public DateTime? ExpirationDate { get; set; }
        public EnumValueGlyphModel<AchPosPayPreAuthItemStatusEnum> Status { get; set; } = new EnumValueGlyphModel<AchPosPayPreAuthItemStatusEnum>();
        public AuditActionACHFilter Created { get; set; }
        public bool Deleted { get; set; }
        public AchPosPayPreAuthPermission Actions { get; set; }

        public bool Valid { get; set; } = true;
        public bool Dirty { get; set; }

        public bool Pristine => !Dirty;

        #region IBindableObject
        /// <summary>
        /// Forwards the interface property to the base BindingContext, so both names share one
        /// value.
        /// </summary>
        object IBindableObject.BindingContext { get => base.BindingContext; set => base.BindingContext = value; }
        #endregion
    }
}
