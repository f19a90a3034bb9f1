using FFImageLoading.Forms;
using Shared.Core.Models;
using Shared.Core.Models.Enums;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Shared.Core.Views {
	/// <summary>
	/// Shared screen base: sets theme background and idiom-based padding at construction, before
	/// any subclass constructor body runs.
	/// </summary>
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
			// Requires a Color under "BackgroundColor" in the app resources before any screen is
			// built, or the cast throws.
			BackgroundColor = (Color)Application.Current.Resources[ "BackgroundColor" ];

			if ( IsPhone ) {
				// Phone keeps 15 at the bottom; tablet uses 20 at the sides and none at the
				// bottom.
				Padding = new Thickness( 10, 10, 10, 15 );
			}
			else {
				Padding = new Thickness( 20, 10, 20, 0 );
			}
		}

		protected virtual void SetBindings() {}
		protected virtual void SetCommands() {}
	}
}
