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
	}
}
