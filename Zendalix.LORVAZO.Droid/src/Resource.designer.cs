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
		}
	}
}
