/*
 * Orientations, where None is 0 and the default, and Landscape is a value separate from
 * LandscapeLeft and LandscapeRight.
 */
using Shared.Core.Interfaces;


namespace Shared.Core.Models
{
    public enum DeviceOrientation
    {
        None = 0,
        Landscape = 1,
        LandscapeLeft = 2,
        LandscapeRight = 3,
        Portrait = 4,
        PortraitUpsideDown = 5,
        Unknown = 6,
    }
}
