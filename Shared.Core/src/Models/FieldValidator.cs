/*
 * Holds validation settings for one field: required and case rules, value and length bounds, a
 * pattern, an error message, numeric, editable and validate-on-load flags, and a rule object.
 */
using Shared.Core.Interfaces;

namespace Shared.Core.Models
{
    public class FieldValidator : BaseModel
    {
        public bool Required { get; set; }
        public bool CaseSensitive { get; set; }
        public object Min { get; set; }
        public object Max { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string Pattern { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsNumeric { get; set; }
        public bool Editable { get; set; }
        public bool ValidateOnInit { get; set; }
        public IValidationRule Rule { get; set; }
    }
}
