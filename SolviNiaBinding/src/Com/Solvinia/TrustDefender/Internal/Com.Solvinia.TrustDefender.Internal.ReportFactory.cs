/*
 * Gives managed code one static entry point, GetInstance, which calls the Java static method "for"
 * and wraps the object it returns. The only constructor takes an existing handle, so managed
 * instances come from that call or from Java.
 */
using Android.Runtime;
using System;

namespace Com.Solvinia.TrustDefender.Internal
{
	[Register("com/solvinia/TrustDefender/internal/H", DoNotGenerateAcw=true)]
	public class ReportFactory : global::Java.Lang.Object
	{
		static IntPtr id_for;

		[Register ("for", "()Lcom/solvinia/TrustDefender/internal/H;", "")]
		public static global::Com.Solvinia.TrustDefender.Internal.ReportFactory GetInstance ()
		{
			if (id_for == IntPtr.Zero)
				id_for = JNIEnv.GetStaticMethodID (class_ref, "for", "()Lcom/solvinia/TrustDefender/internal/H;");
			// A null Java result gives null. Otherwise the local reference is handed to the
			// wrapper through TransferLocalRef.
			return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ReportFactory> (JNIEnv.CallStaticObjectMethod  (class_ref, id_for), JniHandleOwnership.TransferLocalRef);
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/H", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ReportFactory); }
		}

		protected ReportFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
