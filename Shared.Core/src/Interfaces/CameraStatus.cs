/*
 * Camera permission states; NotChecked is zero, so a default value means not checked yet.
 */
namespace Shared.Core.Interfaces
{
    public enum CameraStatus
    {
        None = -3,
        Restricted = -2,
        Deny = -1,
        NotChecked = 0,
        Allowed = 1
    }
}
