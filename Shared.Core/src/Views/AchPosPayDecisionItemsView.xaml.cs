/*
 * Code-behind for a Xamarin.Forms page listing ACH daily decision items, built on the searchable
 * list base with its view model, and handing its XAML search filter to that base.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Shared.Core.Models.Authentication;
using Shared.Core.Models.Services;
using Shared.Core.ServicesClient;
using Shared.Core.ViewModels;
using Shared.Core.Interfaces;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AchPosPayDecisionItemsView:BaseMasterSearchableListView<AchPosPayDecisionItemsViewModel>
    {
        /// <summary>
        /// Returns the XAML-named control, which stays null until InitializeComponent has run.
        /// </summary>
        public override INavigationView<BindableObject> SearchFilter { get { return SearchFilterControl; } }
        public AchPosPayDecisionItemsView()
        {
            this.Title = "ACH Daily Decisions";

            InitializeComponent();
        }

    }
}
