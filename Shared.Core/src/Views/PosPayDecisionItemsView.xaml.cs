/*
 * Page code-behind that shows PosPay decision items in the shared searchable master-list base,
 * typed to its view model, and supplies its search filter control.
 */
using Shared.Core.Models;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Shared.Core.Resources;
using Shared.Core.Interfaces;
using Shared.Core.Controls;
using Shared.Core.Models.Enums;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PosPayDecisionItemsView : BaseMasterSearchableListView<PosPayDecisionItemsViewModel>
	{		
		/// <summary>
		/// The base member's search filter is this page's SearchFilterControl element.
		/// </summary>
		public override INavigationView<BindableObject> SearchFilter => SearchFilterControl;

		public PosPayDecisionItemsView()
		{
			// The title is set from the text resources before the page's components are
			// initialized.
			Title = TextResources.PosPay_DecisionItems_Title;
			InitializeComponent();
		}	
	}
}
