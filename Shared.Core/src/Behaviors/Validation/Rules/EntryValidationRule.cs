/*
 * Validates text fields by running the model's checks in a fixed order: required, pattern, minimum
 * length, maximum length, numeric, then minimum and maximum value. Each check records its message
 * through AssertValidity and returns at the first failure, so only one error is set at a time.
 * Text that passes every enabled check ends with the null-constraint call.
 */
using System;
using System.Text.RegularExpressions;
using Shared.Core.Extensions;

namespace Shared.Core.Behaviors.Validation.Rules
{
    public class EntryValidationRule : BaseValidationRule
    {
        public override bool Validate(BaseValidationBehavior behavior, Models.FieldValidator model, object value)
        {
            // Assume valid
            bool isValid = base.Validate(behavior, model, value);

            var text = (string)value;

            if (model.Required)
            {
                // Rejects null, empty and whitespace-only text such as three spaces.
                isValid = !string.IsNullOrEmpty(text) && !string.IsNullOrWhiteSpace(text);

                if (!AssertValidity(behavior, model, isValid, RequiredErrorMessage))
                {
                    return isValid;
                }
            }

            // Empty text skips the pattern, so an optional blank field passes. Matching gives up
            // after 250 ms by throwing RegexMatchTimeoutException, and a case-insensitive model
            // adds IgnoreCase.
            if (!string.IsNullOrEmpty(model.Pattern) && !string.IsNullOrEmpty(text))
            {
                isValid = Regex.IsMatch(text, model.Pattern, model.CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));

                if (!AssertValidity(behavior, model, isValid, PatternErrorMessage))
                {
                    return isValid;
                }
            }

            if (model.MinLength > 0)
            {
                // An optional null or empty field passes; a required field reaching here is non-empty, so
                // text.Length is safe.
                isValid = (!model.Required && string.IsNullOrEmpty(text)) || !(text.Length < model.MinLength);

                if (!AssertValidity(behavior, model, isValid, string.Format(MinlengthErrorMessage, model.MinLength)))
                {
                    return isValid;
                }
            }

            if (model.MaxLength > 0)
            {
                // For optional fields only null text skips this check. An empty string reaches
                // Length, which is 0 and passes any positive MaxLength.
                isValid = (!model.Required && text == null) || !(text.Length > model.MaxLength);

                if (!AssertValidity(behavior, model, isValid, string.Format(MaxlengthErrorMessage, model.MaxLength)))
                {
                    return isValid;
                }
            }

            if (model.IsNumeric)
            {
                isValid = text.IsNumeric();

                if (!AssertValidity(behavior, model, isValid, IsNumericErrorMessage))
                {
                    return isValid;
                }
            }

            if (model.Min != null)
            {
                isValid = true;

                // The bound applies only when the model is numeric and the text is numeric;
                // otherwise isValid stays true. Example: text "12.5" with Min 10 parses to 12.5,
                // which is at least 10, so it passes. double.Parse uses the current culture.
                if (model.IsNumeric && text.IsNumeric())
                {
                    isValid = double.Parse(text) >= Convert.ToDouble(model.Min);
                }

                // The bound is formatted as a double, so Min 10 produces "This field cannot be
                // less than 10".
                if (!AssertValidity(behavior, model, isValid, string.Format(MinErrorMessage, Convert.ToDouble(model.Min))))
                {
                    return isValid;
                }
            }

            if (model.Max != null)
            {
                isValid = true;

                if (model.IsNumeric && text.IsNumeric())
                {
                    isValid = double.Parse(text) <= Convert.ToDouble(model.Max);
                }

                if (!AssertValidity(behavior, model, isValid, string.Format(MaxErrorMessage, Convert.ToDouble(model.Max))))
                {
                    return isValid;
                }
            }

            return AssertValidity(behavior, model, isValid, null);
        }
    }
}
