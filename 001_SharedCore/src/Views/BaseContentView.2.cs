using System;
using System.Reflection;
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views {
	public class BaseContentView<TViewModel> : BaseContentView, INavigationView<TViewModel> where TViewModel : class {
		readonly TViewModel _viewModel;

		public TViewModel ViewModel => _viewModel;

		bool _canDisappear = true;

		public bool CanDisappear {
			get => _canDisappear;
			set {
				_canDisappear = value;
				OnPropertyChanged( nameof( CanDisappear ) );
			}
		}

		public string _title;

		public string Title {
			get => _title;
			set {
				_title = value;
				OnPropertyChanged( nameof( Title ) );
			}
		}

		public event EventHandler OnWillDisappear;

		public event EventHandler OnWillAppear;

		/// <summary>
		/// Pass deferContext true to set BindingContext later through RebindContext; the view-model
		/// bindings are still made here.
		/// </summary>
		public BaseContentView( bool deferContext = false ) {
			// The view model comes from the root container, so disposing this scope does not end
			// its lifetime.
			using ( AppContainer.Container.BeginLifetimeScope() ) {
				//set view model
				_viewModel = AppContainer.Container.Resolve<TViewModel>();

				//set view of view model
				var propertyInfo = ViewModel.GetType().GetProperty( "View" );
				// Only a writable property named "View" gets this screen; view models without one
				// are left as they are.
				if ( null != propertyInfo && propertyInfo.CanWrite ) {
					propertyInfo.SetValue( ViewModel, this, null );
				}
			}

			//set binding
			if ( !deferContext ) {
				BindingContext = _viewModel;
			}

			if ( ViewModel != null ) {
				//set bindings
				SetBindings();

				//set commands
				SetCommands();
			}
		}

		protected override void SetBindings() {
			base.SetBindings();

			// The view model must derive from BindableObject, or the binding calls below throw.
			var tempViewModel = ViewModel as BindableObject;

			// Two-way, so the view model's Orientation, Title, CanDisappear and Mode stay in step
			// with this screen.
			tempViewModel.SetBinding( BaseViewModel.OrientationProperty, new Binding( nameof( Orientation ), BindingMode.TwoWay ) {
				Source = this
			} );

			tempViewModel.SetBinding( BaseViewModel.TitleProperty, new Binding( nameof( Title ), BindingMode.TwoWay ) {
				Source = this
			} );

			tempViewModel.SetBinding( BaseViewModel.CanDisappearProperty, new Binding( nameof( CanDisappear ), BindingMode.TwoWay ) {
				Source = this
			} );

			tempViewModel.SetBinding( BaseViewModel.ModeProperty, new Binding( nameof( Mode ), BindingMode.TwoWay ) {
				Source = this
			} );
		}

		protected void RebindContext() {
			BindingContext = _viewModel;
		}

		public virtual void OnAppearing() {
			OnWillAppear?.Invoke( this, null );

			// Initialize runs only on the first appearance; Dispose runs on every disappearance.
			if ( !DidInit ) {
				( (INavigationViewModel)ViewModel ).InitializeCommand.Execute( null );
			}

			DidInit = true;
		}

		public virtual void OnDisappearing() {
			OnWillDisappear?.Invoke( this, null );

			( (INavigationViewModel)ViewModel ).DisposeCommand.Execute( null );
		}
	}
}
