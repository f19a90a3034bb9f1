/*
 * Carries an ad image's raw bytes, its click-through URL and its pixel width and height.
 */
namespace Shared.Core.Models
{
    public class AdImage
    {
        public AdImage()
        {
        }

        public byte[] ImageData { get; set; }
        public string ClickUrl { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
