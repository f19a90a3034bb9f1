/*
 * Gives content views the app's background colour and idiom-based padding. The generic view
 * resolves its view model from the Autofac container and passes itself to any writable View
 * property on that model. It sets the view model as binding context unless deferred, and two-way
 * binds its Orientation, Title, CanDisappear and Mode to the view model. OnAppearing runs the view
 * model's InitializeCommand on the first call only, while OnDisappearing runs its DisposeCommand
 * on every call.
 */
using System;
using System.Reflection;
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.ViewModels;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Shared.Core.Models;
using Shared.Core.Models.Enums;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace Shared.Core.Views {
	public class BaseContentView : ContentView {
		//device
		public static bool IsPhone = ( Device.Idiom == TargetIdiom.Phone );

		private bool _canRotate;

		public bool CanRotate {
			get => _canRotate;
			set => _canRotate = value;
		}

		private bool _didInit;

		public bool DidInit {
			get => _didInit;
			set {
				_didInit = value;
				OnPropertyChanged( nameof( DidInit ) );
			}
		}

		private ActionMode _mode = ActionMode.View;

		public ActionMode Mode {
			get => _mode;
			set {
				_mode = value;
				OnPropertyChanged( nameof( Mode ) );
			}
		}

		private DeviceOrientation _orientation = DeviceOrientation.Portrait;

		public DeviceOrientation Orientation {
			get => _orientation;
			set {
				_orientation = value;
				OnPropertyChanged( nameof( Orientation ) );
			}
		}

		public AbsoluteLayoutFlags LayoutFlags { get; set; } = AbsoluteLayoutFlags.All;

		public BaseContentView() {
			SetStyles();
		}

		void SetStyles() {
			// Throws if the application resources lack a BackgroundColor entry or hold a value
			// that is not a Color.
			BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources[ "BackgroundColor" ];

			// Phones get 10 on the left, top and right with 15 at the bottom; other idioms get 20
			// at each side, 10 on top and none at the bottom.
			if ( IsPhone ) {
				Padding = new Thickness( 10, 10, 10, 15 );
			}
			else {
				Padding = new Thickness( 20, 10, 20, 0 );
			}
		}

		protected virtual void SetBindings() {}
		protected virtual void SetCommands() {}
	}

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

		public BaseContentView( bool deferContext = false ) {
			using ( AppContainer.Container.BeginLifetimeScope() ) {
				//set view model
				_viewModel = AppContainer.Container.Resolve<TViewModel>();

				//set view of view model
				var propertyInfo = ViewModel.GetType().GetProperty( "View" );
				// A view model without a writable View property is silently left without a
				// reference to its view.
				if ( null != propertyInfo && propertyInfo.CanWrite ) {
					propertyInfo.SetValue( ViewModel, this, null );
				}
			}

			//set binding
			if ( !deferContext ) {
				BindingContext = _viewModel;
			}

			// SetBindings and SetCommands run from this constructor, so subclass overrides execute
			// before the subclass constructor body.
			if ( ViewModel != null ) {
				//set bindings
				SetBindings();

				//set commands
				SetCommands();
			}
		}

		protected override void SetBindings() {
			base.SetBindings();

			// The view model must be a BindableObject exposing BaseViewModel's bindable
			// properties; each binding keeps that property and the matching view property in sync
			// both ways.
			var bindableViewModel = ViewModel as BindableObject;

			bindableViewModel.SetBinding( BaseViewModel.OrientationProperty, new Binding( nameof( Orientation ), BindingMode.TwoWay ) {
				Source = this
			} );

			bindableViewModel.SetBinding( BaseViewModel.TitleProperty, new Binding( nameof( Title ), BindingMode.TwoWay ) {
				Source = this
			} );

			bindableViewModel.SetBinding( BaseViewModel.CanDisappearProperty, new Binding( nameof( CanDisappear ), BindingMode.TwoWay ) {
				Source = this
			} );

			bindableViewModel.SetBinding( BaseViewModel.ModeProperty, new Binding( nameof( Mode ), BindingMode.TwoWay ) {
				Source = this
			} );
		}

		/// <summary>
		/// Lets a view built with deferContext true set its binding context later, since the
		/// constructor skipped it.
		/// </summary>
		protected void RebindContext() {
			BindingContext = _viewModel;
		}

		public virtual void OnAppearing() {
			OnWillAppear?.Invoke( this, null );

			// DidInit is never cleared, so a view shown again after DisposeCommand does not
			// reinitialize.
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
