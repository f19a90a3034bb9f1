/*
 * Wraps the abstract Java class CO so that managed subclasses can implement its abstract method
 * if(int, boolean) and read or write its String field named int. When Java calls if on an object
 * whose class is a managed subclass, the runtime gets a delegate from GetIf_IZHandler, which
 * routes the call through n_Process_IZ to the managed Process override. StatusText converts
 * between Java and .NET strings on every access and releases the JNI references it creates.
 */
using System;
using System.Text;
using Java.Interop;
using Android.App;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='CO']"
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/CO", DoNotGenerateAcw=true)]
	public abstract class InternalBase : global::Java.Lang.Object {

		/// <summary>
		/// Field ID for the Java field int, shared by the getter and setter; whichever runs first
		/// fills it.
		/// </summary>
		static IntPtr statusText_jfieldId;

		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CO", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (InternalBase); }
		}

		protected InternalBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='CO']/method[@name='if' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.RegisterAttribute ("if", "(IZ)V", "GetIf_IZHandler")]
		public abstract void Process (int p0, bool p1);

		/// <summary>
		/// Delegate built once and reused for every Java object whose class needs the if callback.
		/// </summary>
		static Delegate cb_process_IZ;
#pragma warning disable 0169
		static Delegate GetIf_IZHandler ()
		{
			if (cb_process_IZ == null)
				cb_process_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_Process_IZ);
			return cb_process_IZ;
		}

		static void n_Process_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			// DoNotTransfer because native__this belongs to the JNI call frame, so the wrapper
			// must neither take nor release it.
			InternalBase __this = global::Java.Lang.Object.GetObject<InternalBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Process (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='CO']/field[@name='int' and @type='java.lang.String']"
		[global::Android.Runtime.RegisterAttribute ("int")]
		protected unsafe string StatusText {
			get {
				if (statusText_jfieldId == IntPtr.Zero)
					statusText_jfieldId = JNIEnv.GetFieldID (class_ref, "int", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (((global::Java.Lang.Object) this).Handle, statusText_jfieldId);
				// TransferLocalRef makes GetString free the local reference from GetObjectField
				// after copying the text.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (statusText_jfieldId == IntPtr.Zero)
					statusText_jfieldId = JNIEnv.GetFieldID (class_ref, "int", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (((global::Java.Lang.Object) this).Handle, statusText_jfieldId, native_value);
				} finally {
					// The Java string is freed in finally, so it does not leak even when SetField
					// throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}
}
