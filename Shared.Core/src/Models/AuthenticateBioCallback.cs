/*
 * Receives a biometric attempt's result with two byte arrays;
 * IDeviceSettings.AuthenticateBiometric takes it.
 */
namespace Shared.Core.Models
{
    public delegate void AuthenticateBioCallback(AuthenticationResult result, byte[] data, byte[] token);
}
