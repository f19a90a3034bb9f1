/*
 * One captured check in a deposit as an editable, bindable model: number, location, audits,
 * entered and validated amounts, custom fields, status, images, validation results, permissions
 * and type. ItemStatusEnumValueGlyphModel adds a DetailName to the enum value/glyph status.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Shared.Core.Interfaces;
using Shared.Core.Models.Enums;
using Shared.Core.Validators;

namespace Shared.Core.Models
{
    public class CheckDepositItem : BaseModel, IValidatableObject, IBindableObject, INotifyPropertyChanged
    {
        public string DepositKey { get; set; }
        public string Number { get;set; }
        public AuditAction Created { get; set; }
        public Location Location { get; set; }
        public AuditAction Updated { get; set; }
        public decimal? Amount { get; set; }
        public decimal? ValidatedAmount { get; set; }
        public bool Deleted { get; set; }
        public ICollection<CustomField> CustomFields { get; set; } = new List<CustomField>();
        /// <summary>
        /// The private setter means outside code changes this status object's properties instead of
        /// replacing it; it starts as a new instance.
        /// </summary>
        public ItemStatusEnumValueGlyphModel<CheckDepositItemStatusEnum> Status { get; private set; } = new ItemStatusEnumValueGlyphModel<CheckDepositItemStatusEnum>();
        public bool IsVirtualCredit { get; set; }
        public ICollection<ItemImage> Images { get; set; } = new List<ItemImage>();
        /// <summary>
        /// Valid starts true and ValidationMessages empty, so a new item carries no failures until
        /// these are filled in.
        /// </summary>
        public bool Valid { get; set; } = true;
        public ItemValidationOption ValidationFailures { get; set; }
        public List<string> ValidationMessages { get; set; } = new List<string>();
        /// <summary>
        /// New items start with both CanUpdateItems and CanRetakeImage set; assigning Actions
        /// replaces both flags.
        /// </summary>
        public CheckDepositItemPermission Actions { get; set; } = CheckDepositItemPermission.CanUpdateItems | CheckDepositItemPermission.CanRetakeImage;
        public string ItemType { get; set; }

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

    public class ItemStatusEnumValueGlyphModel<T> : EnumValueGlyphModel<T>
    {
        public string DetailName { get; set; }
    }
}
