/*
 * Checks a DateTime against the model's optional Min and Max bounds, comparing calendar dates
 * only, and returns at the first bound that fails after recording its message.
 */
using System;

namespace Shared.Core.Behaviors.Validation.Rules
{
    public class DatePickerValidationRule : BaseValidationRule
    {
        public override bool Validate(BaseValidationBehavior behavior, Models.FieldValidator model, object value)
        {
            // Assume valid
            bool isValid = base.Validate(behavior, model, value);

            // Unboxing needs a non-null boxed DateTime; a null value throws here.
            DateTime date = (DateTime)value;

            if (model.Min != null)
            {
                // Time of day is dropped on both sides, so 5 PM on the Min date still passes; Min
                // must box a DateTime or the cast throws.
                isValid = date.Date >= ((DateTime)model.Min).Date;

                if (!AssertValidity(behavior, model, isValid, string.Format(MinDateErrorMessage, (DateTime)model.Min)))
                {
                    return isValid;
                }
            }

            if (model.Max != null)
            {
                isValid = date.Date <= ((DateTime)model.Max).Date;

                if (!AssertValidity(behavior, model, isValid, string.Format(MaxDateErrorMessage, (DateTime)model.Max)))
                {
                    return isValid;
                }
            }

            return AssertValidity(behavior, model, isValid, null);
        }
    }
}
