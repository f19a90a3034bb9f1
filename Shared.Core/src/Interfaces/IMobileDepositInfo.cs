/*
 * Holds the images for a check deposit: front and back image strings, their thumbnail bytes, which
 * side is current via IsFront, three size values and the calling hybrid web view.
 */
using Shared.Core.Views;

namespace Shared.Core.Interfaces
{
    public interface IMobileDepositInfo
    {
        bool IsFront { get; set; }
        string CheckFront { get; set; }
        string CheckBack { get; set; }
        byte[] CheckFrontThumbnail { get; set; }
        byte[] CheckBackThumbnail { get; set; }
        void ClearCheckImages();
        int LargeImageSize { get; }
        int PhoneThumbSize { get; }
        int TabletThumbSize { get; }
        HybridWebView CallingWebView { get; set; }
        string EncodedThumbnail(string imageName);
    }
}
