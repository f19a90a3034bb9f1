/*
 * Binds the concrete Java class V, a subclass of CO, so managed code can create one from a list of
 * strings and call its if method. The constructor copies the managed list into a Java list, runs
 * V's Java constructor with it, and attaches the resulting object to this wrapper. Process
 * forwards both of its arguments to the Java method.
 */
using System;
using System.Collections.Generic;
using Java.Interop;
using Android.App;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='V']"
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/V", DoNotGenerateAcw=true)]
	public sealed class ListInternal : global::Com.Solvinia.TrustDefender.Internal.InternalBase {

		internal new static IntPtr java_class_handle;
		/// <summary>
		/// new hides InternalBase.class_ref, so lookups here find V, not CO.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/V", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ListInternal); }
		}

		internal ListInternal (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_util_List_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='V']/constructor[@name='V' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe ListInternal (global::System.Collections.Generic.IList<string> p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call attaches no Java object. A nonzero Handle means the runtime has
			// already bound this wrapper to an existing Java V, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Builds a Java List holding p0's strings and returns a local reference that this
			// constructor owns.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () != typeof (ListInternal)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/util/List;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Ljava/util/List;)V", __args);
					return;
				}

				if (id_ctor_Ljava_util_List_ == IntPtr.Zero)
					id_ctor_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/util/List;)V");
				// Allocates the Java object and attaches it to this wrapper before
				// FinishCreateInstance runs V's constructor, so callbacks made during construction
				// find this instance.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_util_List_, __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor_Ljava_util_List_, __args);
			} finally {
				// Frees the Java list's local reference whether or not creation succeeded. If the
				// Java V stored the list, it holds its own reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the managed list reachable until the JNI calls are done.
				GC.KeepAlive (p0);
			}
		}

		static IntPtr id_process_IZ;
		public override unsafe void Process (int p1, bool p2)
		{
			if (id_process_IZ == IntPtr.Zero)
				id_process_IZ = JNIEnv.GetMethodID (class_ref, "if", "(IZ)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p1);
			__args [1] = new JValue (p2);
			// Calls V.if through normal Java dispatch, with both arguments packed as JValues.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_process_IZ, __args);
		}
	}
}
