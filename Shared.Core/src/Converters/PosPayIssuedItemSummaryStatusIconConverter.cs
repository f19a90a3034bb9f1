/*
 * Maps each issued-item summary status name to a glyph and a colour name: in review shows as a
 * warning, ready for processing as a pending circle in the primary colour, processed as a filled
 * check in the success colour, and any failure as a filled cross in the urgent colour.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class PosPayIssuedItemSummaryStatusIconConverter : BaseIconConverter<PosPayIssuedItemSummaryStatusEnum>
    {
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                case nameof(PosPayIssuedItemSummaryStatusEnum.InReview):
                    return (IconFont.InReview, "WarningColor");
                case nameof(PosPayIssuedItemSummaryStatusEnum.ReadyForProcessing):
                    return (IconFont.CirclePending, "PrimaryColor");
                case nameof(PosPayIssuedItemSummaryStatusEnum.ProcessedSuccess):
                    return (IconFont.CheckFilled, "SuccessColor");
                case nameof(PosPayIssuedItemSummaryStatusEnum.AnyFailed):
                    return (IconFont.CircleXFilled, "UrgentColor");
                default:
                    return DefaultIcon;
            }
        }
    }
}
