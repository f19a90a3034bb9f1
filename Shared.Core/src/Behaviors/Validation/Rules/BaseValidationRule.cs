/*
 * Base class for the field rules below. It holds the default error texts and AssertValidity, which
 * every subclass calls after each check to record an error message and a validity flag.
 */
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;

namespace Shared.Core.Behaviors.Validation.Rules
{
    public class BaseValidationRule : IValidationRule
    {
        /// <summary>
        /// These messages are public static and writable, so changing one changes it for every
        /// rule; subclasses fill the {0} placeholders with string.Format.
        /// </summary>
        public static string GenericErrorMessage = "This field is invalid";
        public static string RequiredErrorMessage = "This field is required";
        public static string MinlengthErrorMessage = "This field has a min length of {0}";
        public static string MaxlengthErrorMessage = "This field has a max length of {0}";
        public static string PatternErrorMessage = "This field does not match the required format";
        public static string IsNumericErrorMessage = "This field must be a number";
        public static string MinErrorMessage = "This field cannot be less than {0}";
        public static string MaxErrorMessage = "This field cannot be greater than {0}";
        public static string MinDateErrorMessage = "This date must be on or after {0:M/d/yy}";
        public static string MaxDateErrorMessage = "This date must be on or before {0:M/d/yy}";

        /// <summary>
        /// Writes ErrorMessage even when isValid is true, so a passing final call with a null
        /// constraint leaves GenericErrorMessage in place. It returns isValid so callers can stop
        /// at the first failure.
        /// </summary>
        public bool AssertValidity(BaseValidationBehavior behavior, FieldValidator model, bool isValid, string constraint)
        {
            string errorMsg = $"{(!string.IsNullOrEmpty(constraint) ? constraint : GenericErrorMessage)}";

            model.SetValue("ErrorMessage", errorMsg);

            behavior.Valid = isValid;

            return isValid;
        }

        /// <summary>
        /// Accepts everything; subclasses call this only to start their result at true.
        /// </summary>
        public virtual bool Validate(BaseValidationBehavior behavior, FieldValidator model, object value)
        {
            return true;
        }
    }
}
