using System;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
	/// <summary>
	/// Bound base class of PropertyReader. The Java name of this internal class does not appear in
	/// the binding's code; the one here follows the managed name.
	/// </summary>
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/ReflectionBridge", DoNotGenerateAcw=true)]
	public class ReflectionBridge : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/ReflectionBridge", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ReflectionBridge); }
		}

		protected ReflectionBridge (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
