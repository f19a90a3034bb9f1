/*
 * Start data for check positive pay: return reasons, status, UI options, and integer limits for
 * issued items on days past, days future and payee length.
 */
using Shared.Core.Models.Enums;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class PosPayInitialData
    {
        public IList<ReturnReason> ReturnReasons { get; set; }
        public PosPayStatus Status { get; set; }
        public PosPayUiOption UiOptions { get; set; }
        public int IssuedItemMaxDaysPast { get; set; }
        public int IssuedItemMaxDaysFuture { get; set; }
        public int IssuedMaxLengthPayee { get; set; }
    }
}
