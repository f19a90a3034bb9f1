/*
 * Picks the icon for a summary's type name: issued checks and batch files use the primary colour,
 * and voids use the urgent colour.
 */
using Shared.Core.Models.Enums;
using Shared.Core.Themes.Font;

namespace Shared.Core.Converters
{
    public class PosPayIssuedItemSummaryTypeIconConverter : BaseIconConverter<PosPayIssuedItemSummaryTypeEnum>
    {
        protected override (string Glyph, string Color) GetIcon(string name)
        {
            switch (name)
            {
                case nameof(PosPayIssuedItemSummaryTypeEnum.Issued):
                    return (IconFont.BankCheck, "PrimaryColor");
                case nameof(PosPayIssuedItemSummaryTypeEnum.Void):
                    return (IconFont.VoidedCheck, "UrgentColor");
                case nameof(PosPayIssuedItemSummaryTypeEnum.Batch):
                    return (IconFont.BatchFile, "PrimaryColor");
                // Names not matched above, including AllIndividual and All, get the default icon.
                default:
                    return DefaultIcon;
            }
        }
    }
}
