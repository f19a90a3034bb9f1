/*
 * Biometric states, where NotSupported is -1, below the default Unknown (0).
 */
namespace Shared.Core.Models
{
    public enum BioMetricStatus
    {
        NotSupported = -1,
        Unknown = 0,
        NotSetup = 1,
        Disabled = 2,
        Locked = 3,
        Changed = 4,
        Setup = 5
    }
}
