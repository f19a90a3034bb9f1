/*
 * Extends an enum key/label pair with the action type, optional date and actor behind a decision.
 */
using System;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class AchPosPayDecisionItemStatus : EnumKeyLabelModel<AchPosPayDecisionItemStatusEnum>
    {
        public string ActionType { get; set; }
        public DateTime? ActionDate { get; set; }
        public string ActionBy { get; set; }
    }
}
