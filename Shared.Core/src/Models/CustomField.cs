/*
 * A labeled input field with its value, display order, input type and validation settings;
 * Pristine mirrors the inverse of Dirty, and Valid starts true.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class CustomField : KeyLabelModel, IValidatableObject
    {
        public string Value { get; set; }
        public int Order { get; set; }
        public FieldInputOption InputType { get; set; }
        public FieldValidator Validation { get; set; }
        public bool Dirty { get; set; }
        public bool Pristine => !Dirty;
        public bool Valid { get; set; } = true;
    }
}
