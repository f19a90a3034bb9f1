/*
 * Detail-side base view whose IsShowing starts false and raises a property change on every set,
 * even when the value is unchanged. When the view model is a BaseDetailViewModel, SetBindings
 * binds that view model's IsShowingProperty to this view's IsShowing, so the view model follows
 * the view's flag.
 */
using System.Runtime.CompilerServices;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class BaseDetailView<TViewModel> : BaseContentView<TViewModel>, IDetailView<TViewModel> where TViewModel : class 
    {
        #region Properties

        private bool _isShowing;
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

            // Other view-model types get no IsShowing binding.
            if (ViewModel is BaseDetailViewModel viewModel)
            {
                var isShowingBinding = new Binding(nameof(IsShowing)) { Source = this };
                viewModel.SetBinding(BaseDetailViewModel.IsShowingProperty, isShowingBinding);
            }
        }

        public BaseDetailView() : base(false)
        {

        }

        #endregion
    }
}
