/*
 * Start data for the check deposit screen: UI options, permissions, custom fields, a deposit list
 * page, locations and a customer service number.
 */
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Core.Models
{
    public class CheckDepositInitialData
    {
        public CheckDepositUiOption UIOptions { get; set; }
        public CheckDepositPermission DepositPermissions { get; set; }
        public ICollection<CustomField> CustomFields { get; set; } = new List<CustomField>();
        public Pager<CheckDeposit> DepositList { get; set; } = new Pager<CheckDeposit>();
        public string CustomerServiceNumber { get; set; } = string.Empty;
        public string FormattedCustomerServiceNumber
        {
            get
            {
                if (string.IsNullOrWhiteSpace(CustomerServiceNumber)) return string.Empty;
                return "tel://" + new string(CustomerServiceNumber.ToCharArray().Where(char.IsDigit).ToArray());
            }
        }
        public ICollection<Location> Locations { get; set; }
    }
}
