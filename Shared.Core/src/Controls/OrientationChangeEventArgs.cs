/*
 * Carries the previous and the new DeviceOrientation for an orientation change event.
 */
using System;
using Shared.Core.Models;
using Shared.Core.Services;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class OrientationChangeEventArgs : EventArgs
    {
        public DeviceOrientation OldOrientation { get; set; }

        public DeviceOrientation NewOrientation { get; set; }
    }
}
