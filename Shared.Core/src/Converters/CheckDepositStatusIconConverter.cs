/*
 * Maps check deposit statuses to glyphs and colour keys for BaseIconConverter.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class CheckDepositStatusIconConverter : BaseIconConverter<CheckDepositStatusEnum>
    {
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                // Open uses the same circle glyph as DefaultIcon but in PrimaryColor, so it
                // differs from an unknown status only by colour.
                case nameof(CheckDepositStatusEnum.Open):
                    return (IconFont.Circle, "PrimaryColor");
                case nameof(CheckDepositStatusEnum.InReview):
                    return (IconFont.InReview, "WarningColor");
                case nameof(CheckDepositStatusEnum.Processing):
                    return (IconFont.InProgress, "WarningColor");
                case nameof(CheckDepositStatusEnum.Complete):
                    return (IconFont.CheckFilled, "SuccessColor");
                default:
                    return DefaultIcon;
            }
        }
    }
}
