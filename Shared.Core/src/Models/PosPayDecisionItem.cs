/*
 * One check positive-pay item awaiting a decision: account, check number, amount, current and
 * default decisions, violations, return reason, issued and presented payee lines, image key and
 * permitted actions.
 */
using System.Collections.Generic;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class PosPayDecisionItem : BaseListItemModel
    {
        /// <summary>
        /// Account starts as an empty instance rather than null.
        /// </summary>
        public Account Account { get; set; } = new Account();
        public string CheckNumber { get; set; }
        public decimal Amount { get; set; }
        public EnumKeyLabelModel<PosPayDecisionItemStatus> Decision { get; set; }
        public EnumKeyLabelModel<PosPayDecisionItemStatus> DefaultDecision { get; set; }
        public IList<KeyLabelModel> Violations { get; set; }
        public ReturnReason ReturnReason { get; set; }
        public string IssuedPayee1 { get; set; }
        public string IssuedPayee2 { get; set; }
        public string PresentedPayee1 { get; set; }
        public string PresentedPayee2 { get; set; }
        public string ImageKey { get; set; }
        public PosPayDecisionPermission Actions { get; set; }
    }
}
