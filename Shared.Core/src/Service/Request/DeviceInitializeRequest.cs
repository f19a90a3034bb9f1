/*
 * Holds the app version, device number and option flags sent when a device is initialized.
 */
namespace Shared.Core.Service.Request
{
    public class DeviceInitializeRequest 
    { 
        public decimal AppVersion { get; set; } 
        public string DeviceNumber { get; set; } 
        public int DeviceOptions { get; set; } 
    } 
}
