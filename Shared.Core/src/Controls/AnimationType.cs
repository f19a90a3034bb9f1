/*
 * Names the animation kinds; Push is the zero value and therefore the default.
 */
namespace Shared.Core.Controls
{
    public enum AnimationType
    {
        Push,
        Overlay,
        Fade
    }
}
