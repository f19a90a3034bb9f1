/*
 * Holds the state of one mobile check-deposit capture: front and back images, their thumbnails,
 * which side is current and the web view that started it, plus fixed size values. ClearCheckImages
 * releases all of it. EncodedThumbnail returns the thumbnail for a named side as Base64.
 */
using System;
using Shared.Core.Interfaces;
using Shared.Core.Views;
using Xamarin.Forms.PlatformConfiguration;

namespace Shared.Core.Models
{
    public class MobileDepositInfo : IMobileDepositInfo
    {
        public int LargeImageSize => 1600;
        public int PhoneThumbSize => 200;
        public int TabletThumbSize => 400;

        public bool IsFront { get; set; }
        public string CheckFront { get; set; }
        public string CheckBack { get; set; }
        public byte[] CheckFrontThumbnail { get; set; }
        public byte[] CheckBackThumbnail { get; set; }
        public HybridWebView CallingWebView { get; set; }

        public void ClearCheckImages()
        {
			CheckBack = null;
			CheckFront = null;
            CheckBackThumbnail = null;
            CheckFrontThumbnail = null;
            CallingWebView = null;
            // Forces a collection right after the image references are dropped, so their memory
            // can be reclaimed at once.
            System.GC.Collect();
        }

        public string EncodedThumbnail(string imageName)
        {
            string retVal = string.Empty;
            if (string.IsNullOrWhiteSpace(imageName))
                return retVal;

            // Only "photoFront" and "photoBack" are recognised; any other name, or a missing or
            // empty thumbnail, gives an empty string. A thumbnail of bytes 1, 2, 3 returns "AQID".
            switch(imageName)
            {
                case "photoFront":
                    if (CheckFrontThumbnail != null && CheckFrontThumbnail.Length > 0)
                    {
                        return Convert.ToBase64String(this.CheckFrontThumbnail);
                    }
                    break;
                case "photoBack":
                    if (CheckBackThumbnail != null && CheckBackThumbnail.Length > 0)
                    {
                        return Convert.ToBase64String(this.CheckBackThumbnail);
                    }
                    break;
                default:
                    return retVal;
            }



            return retVal;
        }
        
    }
    
}
