/*
 * Binds the Java options class with a public no-argument constructor that creates the matching
 * Java object. The constructor takes one of two paths: a managed subclass is created through its
 * own generated Java type, while ProfilingOptions itself calls the Java constructor through a
 * cached method ID. The protected constructor instead wraps a Java object that already exists.
 */
using System;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
	/// <summary>
	/// Binds com/solvinia/TrustDefender/ProfilingOptions, the per-request options passed to
	/// DoProfileRequest; a new one holds the SDK's defaults.
	/// </summary>
	[Register ("com/solvinia/TrustDefender/ProfilingOptions", DoNotGenerateAcw=true)]
	public class ProfilingOptions : global::Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/ProfilingOptions", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ProfilingOptions); }
		}

		/// <summary>
		/// Used when wrapping an existing Java instance instead of creating a new one.
		/// </summary>
		protected ProfilingOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public ProfilingOptions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means this wrapper is being built for an existing Java
			// object, so no new one is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// A managed subclass has its own generated Java type, which is created by its
			// signature so that its overrides stay reachable from Java.
			if (((object) this).GetType () != typeof (ProfilingOptions)) {
				SetHandle (
						JNIEnv.StartCreateInstance (((object) this).GetType (), "()V", Array.Empty<JValue> ()),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V", Array.Empty<JValue> ());
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor, Array.Empty<JValue> ()),
					JniHandleOwnership.TransferLocalRef);
			// The Java constructor runs only after the handle is set, so any call into managed
			// code during construction finds this wrapper.
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor, Array.Empty<JValue> ());
		}
	}
}
