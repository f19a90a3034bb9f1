/*
 * Validates a picker whose value arrives as a string. A required picker fails on null, empty or
 * whitespace-only text; otherwise the field ends valid.
 */
namespace Shared.Core.Behaviors.Validation.Rules
{
    public class PickerValidationRule : BaseValidationRule
    {
        public override bool Validate(BaseValidationBehavior behavior, Models.FieldValidator model, object value)
        {
            // Assume valid
            bool isValid = base.Validate(behavior, model, value);

            // The value must be a string or null; any other type throws InvalidCastException on
            // this cast.
            var text = (string)value;

            if (model.Required)
            {
                isValid = !string.IsNullOrEmpty(text) && !string.IsNullOrWhiteSpace(text);

                if (!AssertValidity(behavior, model, isValid, RequiredErrorMessage))
                {
                    return isValid;
                }
            }

            return AssertValidity(behavior, model, isValid, null);
        }
    }
}
