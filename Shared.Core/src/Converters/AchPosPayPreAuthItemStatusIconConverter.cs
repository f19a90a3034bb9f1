/*
 * Gives each ACH positive pay pre-authorisation status its glyph and colour key for
 * BaseIconConverter. Active shows in the success colour, InReview and AnyPending in the warning
 * colour, Expired in the neutral colour, and any other name falls back to DefaultIcon.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class AchPosPayPreAuthItemStatusIconConverter : BaseIconConverter<AchPosPayPreAuthItemStatusEnum>
    {
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                case nameof(AchPosPayPreAuthItemStatusEnum.Active):
                    return (IconFont.CircleActive, "SuccessColor");
                case nameof(AchPosPayPreAuthItemStatusEnum.InReview):
                    return (IconFont.InReview, "WarningColor");
                case nameof(AchPosPayPreAuthItemStatusEnum.AnyPending):
                    return (IconFont.CirclePending, "WarningColor");
                case nameof(AchPosPayPreAuthItemStatusEnum.Expired):
                    return (IconFont.Expired, "NeutralColor");
                default:
                    return DefaultIcon;
            }
        }
    }
}
