/*
 * Validates a list-view picker: if the model is required, a null selection fails with the required
 * message; otherwise the closing AssertValidity call marks the field valid.
 */
namespace Shared.Core.Behaviors.Validation.Rules
{
    public class ListViewPickerValidationRule : BaseValidationRule
    {
        public override bool Validate(BaseValidationBehavior behavior, Models.FieldValidator model, object value)
        {
            // Assume valid
            bool isValid = base.Validate(behavior, model, value);

            if (model.Required)
            {
                isValid = value != null;

                if (!AssertValidity(behavior, model, isValid, RequiredErrorMessage))
                {
                    return isValid;
                }
            }

            return AssertValidity(behavior, model, isValid, null);
        }
    }
}
