using Shared.Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReturnItemsView : BaseMasterSearchableListView<Shared.Core.ViewModels.ReturnItemsViewModel>
    {
        /// <summary>
        /// Read on each access, so it stays null until InitializeComponent assigns the named
        /// control.
        /// </summary>
        public override Shared.Core.Interfaces.INavigationView<BindableObject> SearchFilter { get => this.SearchFilterControl; }

        public ReturnItemsView()
        {
            this.Title = "Returned Items";
			InitializeComponent();
        }
    }
}
