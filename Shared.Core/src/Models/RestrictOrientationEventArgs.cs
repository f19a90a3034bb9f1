/*
 * Event data saying whether orientation is restricted, with an untyped mask that handlers must
 * cast to whatever the raiser supplies.
 */
using System;

namespace Shared.Core.Models
{
    public class RestrictOrientationEventArgs : EventArgs
    {
        public Boolean IsRestricted { get; set; }
        public Object Mask { get; set; }
    }
}
