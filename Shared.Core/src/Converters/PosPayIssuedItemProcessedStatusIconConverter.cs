using Shared.Core.Models.Enums;

namespace Shared.Core.Converters
{
    /// <summary>
    /// The statuses carry their own glyph from the server; a bare value gets the default icon.
    /// </summary>
    public class PosPayIssuedItemProcessedStatusIconConverter : BaseIconConverter<PosPayIssuedItemProcessedStatusEnum>
    {
        protected override (string Glyph, string Color) GetIcon(string name) => DefaultIcon;
    }
}
