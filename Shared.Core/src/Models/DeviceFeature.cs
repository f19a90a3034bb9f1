/*
 * Bit flags for device features that can be combined, for example Camera | Location is 3.
 */
using System;


namespace Shared.Core.Models
{
    [Flags]
    public enum DeviceFeature
    {
        None = 0,
        Camera = 1,
        Location = 2,
        NewBrowserWindow = 4
    }
}
