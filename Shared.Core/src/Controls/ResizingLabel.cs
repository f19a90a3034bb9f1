using Xamarin.Forms;

namespace Shared.Core.Controls
{
    ///<deprecated>
    ///Use the font size extenders instead
    ///</deprecated>
    public class ResizingLabel : Label
    {
        /// <summary>
        /// Adds nothing to Label; it behaves exactly like the base label.
        /// </summary>
        public ResizingLabel()
        {
        }
    }
}
