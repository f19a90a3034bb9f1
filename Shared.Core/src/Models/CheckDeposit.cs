/*
 * Models a check deposit for list and detail views: its status, location, account, totals, paged
 * items, custom fields and permitted actions, plus dirty and valid flags for validation.
 * CheckDepositFilter holds the quick search text and the chosen statuses and locations for
 * filtering deposits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Shared.Core.Interfaces;
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class CheckDeposit : BaseListItemModel, IValidatableObject
    {
        public string Number { get; set; }
        public string Version { get; set; }
        public AuditAction Created { get; set; }
        public AuditAction Updated { get; set; }

        public DepositStatusEnumValueGlyphModel<CheckDepositStatusEnum> Status { get; set; } = new DepositStatusEnumValueGlyphModel<CheckDepositStatusEnum>();
        public Location Location { get; set; }
        public Account Account { get; set; }
        public decimal TotalAmount { get; set; }
        public int TotalItems { get; set; }

        public string TotalItemsText
        {
            get
            {
                // Example: 1 gives "1 item", while 0 and 2 give "0 items" and "2 items".
                return TotalItems == 1 ? $"{TotalItems} item" : $"{TotalItems} items";
            }
        }

        /// <summary>
        /// When a change is raised for TotalItems, a change for TotalItemsText follows, because the
        /// text is derived from the count.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(TotalItems))
                OnPropertyChanged(nameof(TotalItemsText));
        }

        public Pager<CheckDepositItem> Items { get; set;} = new Pager<CheckDepositItem>();
        public ICollection<CustomField> CustomFields { get; set; } = new List<CustomField>();
        /// <summary>
        /// New deposits start with the view and create permissions, combined as flags with bitwise
        /// or.
        /// </summary>
        public CheckDepositPermission Actions { get; set; } = CheckDepositPermission.CanViewDeposit | CheckDepositPermission.CanCreateDeposit;
        public bool Deleted { get; set; }
        public bool DetailsLoaded { get; set; }
        public bool Dirty { get; set; }
        /// <summary>
        /// Pristine is always the inverse of Dirty.
        /// </summary>
        public bool Pristine => !Dirty;
        public bool Valid { get; set; } = true;
    }
    
    /// <summary>
    /// Status value with an extra DetailName label.
    /// </summary>
    public class DepositStatusEnumValueGlyphModel<T> : EnumValueGlyphModel<T>
    {
        public string DetailName { get; set; }
    }

    public class CheckDepositFilter : BaseModel
    {
        public string QuickSearch { get; set; }
        public IList<CheckDepositStatusEnum> Status { get; set; } = new List<CheckDepositStatusEnum>();
        public IList<Location> Location { get; set; } = new List<Location>();
    }
}
