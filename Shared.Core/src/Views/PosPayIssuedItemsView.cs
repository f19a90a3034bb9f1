/*
 * A compiled-XAML page titled Issued Items, built on the searchable master-list base view for
 * PosPayIssuedItemsViewModel, which supplies its own search filter control.
 */
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PosPayIssuedItemsView : BaseMasterSearchableListView<PosPayIssuedItemsViewModel>
    {        
        /// <summary>
        /// Hands the base view the SearchFilterControl element as its INavigationView search
        /// filter.
        /// </summary>
        public override Interfaces.INavigationView<global::Xamarin.Forms.BindableObject> SearchFilter => SearchFilterControl;

        public PosPayIssuedItemsView()
        {
            Title = "Issued Items";
            InitializeComponent();
        }
    }
}
