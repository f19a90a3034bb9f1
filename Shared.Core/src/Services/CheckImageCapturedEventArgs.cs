using Shared.Core.Models;
using Shared.Core.Models.Enums;
using System;

namespace Shared.Core.Services
{
    /// <summary>
    /// Raised when one face of a cheque is captured, with the image as raw bytes and as a Base64
    /// string.
    /// </summary>
    public class CheckImageCapturedEventArgs : EventArgs
    {
        /// <summary>
        ///  Depr image
        /// </summary>
        public byte[] Image { get; set; }

        /// <summary>
        ///  Depr image base 64
        /// </summary>
        public string EncodedImage { get; set; }

        /// <summary>
        /// The face of the image
        /// </summary>
        public ImageFace Face { get; set; }
    }
}
