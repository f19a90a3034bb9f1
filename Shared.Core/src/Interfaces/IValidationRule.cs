/*
 * Declares a rule with Validate, which checks a value for a behavior and field, and
 * AssertValidity, which takes a ready outcome plus an optional constraint.
 */
using Shared.Core.Behaviors;
using Shared.Core.Models;


namespace Shared.Core.Interfaces
{
    public interface IValidationRule
    {
        bool Validate(BaseValidationBehavior behavior, FieldValidator model, object value);
        bool AssertValidity(BaseValidationBehavior behavior, FieldValidator model, bool isValid, string constraint = null);
    }
}
