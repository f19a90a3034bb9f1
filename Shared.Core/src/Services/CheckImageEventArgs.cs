/*
 * Event data with settable byte arrays for the front and back images and a thumbnail of each.
 */
using Shared.Core.Models;
using System;

namespace Shared.Core.Services
{
    public class CheckImageEventArgs : EventArgs
    {
        public byte[] Front { get; set; }

        public byte[] Back { get; set; }

        public byte[] ThumbFront { get; set; }

        public byte[] ThumbBack { get; set; }
    }
}
