/*
 * Holds one ACH positive-pay item awaiting a decision: account and company, amount and effective
 * date, the violations raised, the return reasons offered, the chosen and default decisions,
 * pre-authorization status and key, and the permitted actions.
 */
using Shared.Core.Models.Enums;
using System;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class AchPosPayDecisionItem : BaseListItemModel
    {
        /// <summary>
        /// Account and Company start as empty instances, so reads need no null check unless a
        /// caller assigns null.
        /// </summary>
        public Account Account { get; set; } = new Account();
        public decimal Amount { get; set; }
        public Company Company { get; set; } = new Company();
        public IList<KeyLabelModel> Violations { get; set; }
        public IList<ReturnReason> AvailableReturnReasons { get; set; }
        public DateTime EffectiveDate { get; set; }
        public ReturnReason ReturnReason { get; set; }
        public EnumKeyLabelModel<AchPosPayDecisionItemStatusEnum> DefaultDecision { get; set; }
        public AchPosPayDecisionItemStatus Decision { get; set; }
        public AchPosPayDecisionItemPreAuthItemStatus PreAuthorizationStatus { get; set; }
        public AchPosPayDecisionPermission Actions { get; set; }
        public string PreAuthorizationKey { get; set; }

    }
}
