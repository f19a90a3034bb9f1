/*
 * Names the places a view can target; Undefined is the zero default.
 */
using Shared.Core.Models.Common;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public enum ViewTarget
    {
        Undefined,
        Top,
        Right,
        Bottom,
        Modal,
        FullModal,
        Left,
        Menu,
        Main
    }
}
