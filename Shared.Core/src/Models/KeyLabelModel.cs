/*
 * Label models built on BaseModel: a typed label, a string-label shorthand, an enum-keyed variant
 * whose Id hides the inherited integer Id, and glyph, color and default-flag extensions.
 */
namespace Shared.Core.Models
{
    public class KeyLabelModel<TLabel> : BaseModel
    {
        public TLabel Label { get; set; }
    }

    public class KeyLabelModel : KeyLabelModel<string>
    {
    }

    public class EnumKeyLabelModel<TId> : KeyLabelModel<string>
    {
        public TId Id { get; set; }
    }

    public class EnumValueGlyphModel<T> : EnumKeyLabelModel<T>
    {
        public string Glyph { get; set; }
        public Enums.SeverityColor Color { get; set; }

    }

    public class EnumToggleValueGlyphModel<T> : EnumValueGlyphModel<T>
    {
        public bool IsDefault { get; set; }
    }
}
