/*
 * Start data for return items: flags for showing remitter, custom fields and deposit date, the
 * current date, return reasons, viewable accounts, status, and dispositions, which start as an
 * empty list.
 */
using Shared.Core.Models.Enums;
using System;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class ReturnItemsInitialData
    {
        public bool ShowRemitter { get; set; }
        public bool ShowCustomFields { get; set; }
        public bool ShowDepositDate { get; set; }
        public DateTime CurrentDate { get; set; }
        public IList<ReturnReason> ReturnReasons { get; set; }
        public IList<Account> ViewReturnsAccounts { get; set; }
        public ReturnItemsStatus Status { get; set; }
        public IList<ReturnItemDisposition> Dispositions { get; set; } = new List<ReturnItemDisposition>();
    }
}
