using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// A picker whose list shows a masked text for each item (through ItemDisplayBinding), while
    /// MaskedSelectedItem gives the chosen item itself.
    /// </summary>
    public class MaskedPicker : Picker
    {
        public object MaskedSelectedItem => SelectedItem;
    }
}
