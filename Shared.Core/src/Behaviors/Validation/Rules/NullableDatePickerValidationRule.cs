/*
 * Extends the date rule so that no date is allowed. A present date first goes through the
 * inherited Min and Max checks, and a missing date fails only when the field is required.
 */
using System;

namespace Shared.Core.Behaviors.Validation.Rules
{
    public class NullableDatePickerValidationRule : DatePickerValidationRule
    {
        public override bool Validate(BaseValidationBehavior behavior, Models.FieldValidator model, object value)
        {
            var date = (DateTime?)value;

            // Assume valid
            bool isValid = !date.HasValue || base.Validate(behavior, model, date.Value);

            // A failed bound check has already set the message and the Valid flag, so the method
            // returns without overwriting them.
            if (!isValid)
            {
                return isValid;
            }

            if (model.Required)
            {
                isValid = date.HasValue;

                if (!AssertValidity(behavior, model, isValid, RequiredErrorMessage))
                {
                    return isValid;
                }
            }

            return AssertValidity(behavior, model, isValid, null);
        }
    }
}
