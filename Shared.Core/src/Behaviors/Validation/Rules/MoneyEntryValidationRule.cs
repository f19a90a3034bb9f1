/*
 * Validates a nullable decimal amount. Required fails on null, and the optional Min and Max bounds
 * are checked with decimal comparisons, returning at the first failure with its message.
 */
using System;

namespace Shared.Core.Behaviors.Validation.Rules
{
    public class MoneyEntryValidationRule : BaseValidationRule
    {
        public override bool Validate(BaseValidationBehavior behavior, Models.FieldValidator model, object value)
        {
            // Assume valid
            bool isValid = base.Validate(behavior, model, value);

            // The value must be null or a boxed decimal; a boxed double or a string throws
            // InvalidCastException on this unbox.
            var amount = (decimal?)value;

            if (model.Required)
            {
                isValid = amount != null;

                if (!AssertValidity(behavior, model, isValid, RequiredErrorMessage))
                {
                    return isValid;
                }
            }

            if (model.Min != null)
            {
                isValid = true;

                // An empty optional amount skips the bound. Example: amount 4.99 with Min 5 fails
                // and shows "This field cannot be less than 5".
                isValid = (!model.Required && amount == null) || amount >= Convert.ToDecimal(model.Min);

                if (!AssertValidity(behavior, model, isValid, string.Format(MinErrorMessage, Convert.ToDecimal(model.Min))))
                {
                    return isValid;
                }
            }

            if (model.Max != null)
            {
                isValid = true;

                isValid = (!model.Required && amount == null) || amount <= Convert.ToDecimal(model.Max);

                if (!AssertValidity(behavior, model, isValid, string.Format(MaxErrorMessage, Convert.ToDecimal(model.Max))))
                {
                    return isValid;
                }
            }

            return AssertValidity(behavior, model, isValid, null);
        }
    }
}
