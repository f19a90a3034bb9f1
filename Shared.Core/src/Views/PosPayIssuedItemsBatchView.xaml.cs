/*
 * Searchable master-list page for a batch's contents, handing its XAML-declared search filter
 * control to the generic base view.
 */
namespace Shared.Core.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class PosPayIssuedItemsBatchView : Shared.Core.Views.BaseMasterSearchableListView<Shared.Core.ViewModels.PosPayIssuedItemsBatchViewModel> {

		/// <summary>
		/// Returns the control declared in the XAML markup, which stays null until
		/// InitializeComponent runs in the constructor.
		/// </summary>
		public override Shared.Core.Interfaces.INavigationView<Xamarin.Forms.BindableObject> SearchFilter {
			get {
				return SearchFilterControl;
			}
		}

		public PosPayIssuedItemsBatchView()
		{
			this.Title = "Batch Contents";
			InitializeComponent();
        }
    }
}
