/*
 * Gives each ACH positive pay decision status its glyph and colour key for BaseIconConverter:
 * Undecided a warning clock, Pay an approved mark, Return a denied mark, and any other name the
 * neutral default icon.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class AchPosPayDecisionItemStatusIconConverter : BaseIconConverter<AchPosPayDecisionItemStatusEnum>
    {
        /// <summary>
        /// The name is the status's ToString text; nameof keeps the cases matched to the enum
        /// member names.
        /// </summary>
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                case nameof(AchPosPayDecisionItemStatusEnum.Undecided):
                    return (IconFont.DecisionClock, "WarningColor");
                case nameof(AchPosPayDecisionItemStatusEnum.Pay):
                    return (IconFont.Approved, "SuccessColor");
                case nameof(AchPosPayDecisionItemStatusEnum.Return):
                    return (IconFont.Denied, "UrgentColor");
                default:
                    return DefaultIcon;
            }
        }
    }
}
