using System;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
	/// <summary>
	/// Bound abstract base class of OptionSet2, with the abstract Java method "if"(IZ)V bound as
	/// Apply. The Java name of this internal class does not appear in the binding's code; the one
	/// here follows the managed name.
	/// </summary>
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/ScanResult", DoNotGenerateAcw=true)]
	public abstract class ScanResult : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/ScanResult", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ScanResult); }
		}

		protected ScanResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("if", "(IZ)V", "GetIf_IZHandler")]
		public abstract void Apply (int p0, bool p1);

		static Delegate cb_apply_IZ;
#pragma warning disable 0169
		static Delegate GetIf_IZHandler ()
		{
			if (cb_apply_IZ == null)
				cb_apply_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_Apply_IZ);
			return cb_apply_IZ;
		}

		static void n_Apply_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			ScanResult __this = global::Java.Lang.Object.GetObject<ScanResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Apply (p0, p1);
		}
#pragma warning restore 0169
	}

	/// <summary>
	/// Used when Java hands over a ScanResult that has no managed subclass; Apply calls the Java
	/// method.
	/// </summary>
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/ScanResult", DoNotGenerateAcw=true)]
	internal class ScanResultInvoker : ScanResult {
		public ScanResultInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (ScanResultInvoker); }
		}

		static IntPtr id_if_IZ;
		[global::Android.Runtime.Register ("if", "(IZ)V", "GetIf_IZHandler")]
		public override unsafe void Apply (int p0, bool p1)
		{
			if (id_if_IZ == IntPtr.Zero)
				id_if_IZ = JNIEnv.GetMethodID (class_ref, "if", "(IZ)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_if_IZ, __args);
		}
	}
}
