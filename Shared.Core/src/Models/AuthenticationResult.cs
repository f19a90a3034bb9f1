/*
 * Outcomes for biometric authentication, where Unknown is 0, the default value.
 */
namespace Shared.Core.Models
{
    public enum AuthenticationResult
    {
        Unknown = 0,
        Success = 1,
        Canceled = 2,
        Failed = 3,
        FailedExcess = 4,
        Locked = 5
    }
}
