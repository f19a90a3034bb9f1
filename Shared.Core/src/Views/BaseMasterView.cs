/*
 * Master-side counterpart of the detail base view; the difference is that IsShowing starts true.
 * Setting IsShowing always raises a property change. For a BaseMasterViewModel only, SetBindings
 * binds that view model's IsShowingProperty to this view's IsShowing, so the master's flag reaches
 * its view model.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class BaseMasterView<TViewModel> : BaseContentView<TViewModel>, IMasterView<TViewModel> where TViewModel : class
    {
        #region Properties

        private bool _isShowing = true;
        public bool IsShowing
        {
            get => _isShowing;
            set
            {
                _isShowing = value;
                OnPropertyChanged();
            }
        }

        double INavigationView<TViewModel>.WidthRequest { get => base.WidthRequest; set => base.WidthRequest = value; }

        #endregion

        #region Methods

        protected override void SetBindings()
        {
            base.SetBindings();

            if (ViewModel is BaseMasterViewModel viewModel)
            {
                var isShowingBinding = new Binding(nameof(IsShowing)) { Source = this };
                viewModel.SetBinding(BaseMasterViewModel.IsShowingProperty, isShowingBinding);
            }
        }

        #endregion

        public BaseMasterView() : base(false)
        {

        }
    }
}
