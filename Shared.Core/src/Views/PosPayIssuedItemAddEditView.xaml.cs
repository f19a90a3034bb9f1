/*
 * Content view bound to PosPayIssuedItemAddEditViewModel that loads its XAML layout and shows a
 * fixed title.
 */
using Shared.Core.ViewModels;

namespace Shared.Core.Views
{
    public partial class PosPayIssuedItemAddEditView : BaseContentView<PosPayIssuedItemAddEditViewModel>
    {
        public PosPayIssuedItemAddEditView()
            : base(false)
        {
            InitializeComponent();

            // Set after the markup loads, so it replaces any title given in XAML.
            Title = "New Issued Item";
        }
    }
}
