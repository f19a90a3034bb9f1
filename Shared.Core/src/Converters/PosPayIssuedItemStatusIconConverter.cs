/*
 * Gives an issued item that is in review a review glyph in the warning colour; every other status
 * name gets the base class's default icon.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class PosPayIssuedItemStatusIconConverter : BaseIconConverter<PosPayIssuedItemStatusEnum>
    {
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                case nameof(PosPayIssuedItemStatusEnum.InReview):
                    return (IconFont.InReview, "WarningColor");
                default:
                    return DefaultIcon;
            }
        }
    }
}
