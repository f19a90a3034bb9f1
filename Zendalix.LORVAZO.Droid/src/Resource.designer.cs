#pragma warning disable 1591

namespace Zendalix.LORVAZO.Droid
{
	using global::Android.Runtime;
	using global::System;
	using A = global::Android;

	/// <summary>
	/// Designer-generated resource identifiers. Regenerated at build time; do not edit.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.0.93")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int icon = 2130837504;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int layout_viewSplash = 2130903040;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f040001
			public const int Theme_Main = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Theme_Splash = 2130968576;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f110000
			public const int image_share_filepaths = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int standalone_badge = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int standalone_badge_gravity_bottom_end = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int standalone_badge_gravity_bottom_start = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int standalone_badge_gravity_top_start = 2131820548;
			
			// aapt resource value: 0x7f110005
			public const int standalone_badge_offset = 2131820549;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
