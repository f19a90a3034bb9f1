/*
 * Maps a decision item's status name to a glyph and a colour name: undecided items get a clock in
 * the warning colour, paid items an approval mark in the success colour, and returned items a
 * denial mark in the urgent colour.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class PosPayDecisionItemStatusIconConverter : BaseIconConverter<PosPayDecisionItemStatus>
    {
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                case nameof(PosPayDecisionItemStatus.Undecided):
                    return (IconFont.DecisionClock, "WarningColor");
                case nameof(PosPayDecisionItemStatus.Pay):
                    return (IconFont.Approved, "SuccessColor");
                case nameof(PosPayDecisionItemStatus.Return):
                    return (IconFont.Denied, "UrgentColor");
                // Any name not matched above gets the base class's default icon.
                default:
                    return DefaultIcon;
            }
        }
    }
}
