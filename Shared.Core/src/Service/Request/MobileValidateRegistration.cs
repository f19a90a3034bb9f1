/*
 * Carries a single settable registration code for a validation request.
 */
namespace Shared.Core.Service.Request
{
    public class MobileValidateRegistration
    {
        public string RegistrationCode { get; set; }
    }
}
