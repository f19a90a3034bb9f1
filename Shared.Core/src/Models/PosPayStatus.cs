/*
 * Reports check positive-pay state: decision window times, whether it is open, decision day and
 * readiness flags, undecided and in-review totals, and permitted actions.
 */
using System;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class PosPayStatus
    {
        /// <summary>
        /// The setter stores the value as given and the getter applies ToLocalTime, so a UTC 14:00
        /// reads back as 09:00 at UTC-5, while a Local value returns unchanged.
        /// </summary>
        DateTime _decisionWindowOpen;
        public DateTime DecisionWindowOpen
        {
            get
            {
                return _decisionWindowOpen.ToLocalTime();
            }
            set
            {
                _decisionWindowOpen = value;
            }
        }

        DateTime _decisionWindowClose;

        public DateTime DecisionWindowClose
        {
            get
            {
                return _decisionWindowClose.ToLocalTime();
            }
            set
            {
                _decisionWindowClose = value;
            }
        }
        public bool IsDecisionWindowOpen { get; set; }
        public bool IsDecisionDay { get; set; }
        public bool IsReady { get; set; }
        public int UndecidedCount { get; set; }
        public int InReviewTotalCount { get; set; }
        public PosPayStatusPermission Actions { get; set; }

    }
}
