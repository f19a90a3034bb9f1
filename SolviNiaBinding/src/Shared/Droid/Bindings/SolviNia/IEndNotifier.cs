/*
 * Binds a Java callback interface so that managed code can both implement it and call a Java
 * implementation of it. Java reaches a managed implementation through the registered handler,
 * which turns the raw handles into managed objects and calls Complete. When a Java implementation
 * comes into managed code, the invoker wraps its handle, keeps the object's class as a global
 * reference and calls the Java method through JNI. Method IDs and the handler delegate are looked
 * up once and cached.
 */
using System;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
	/// <summary>
	/// Binds the Java callback interface com/solvinia/TrustDefender/EndNotifier. The SDK calls
	/// complete once a profile has ended; the third argument names the invoker that wraps Java
	/// implementations.
	/// </summary>
	[Register ("com/solvinia/TrustDefender/EndNotifier", "", "Shared.Droid.Bindings.SolviNia.IEndNotifierInvoker")]
	public interface IEndNotifier : IJavaObject, IDisposable {

		/// <summary>
		/// The handler string ties this method to the handler in IEndNotifierInvoker, through which
		/// Java reaches a managed implementation.
		/// </summary>
		[Register ("complete", "(Lcom/solvinia/TrustDefender/Profile$Result;)V", "GetComplete_Lcom_solvinia_TrustDefender_Profile_Result_Handler:Shared.Droid.Bindings.SolviNia.IEndNotifierInvoker, SolviNiaBinding")]
		void Complete (global::Shared.Droid.Bindings.SolviNia.Profile.Result p0);

	}

	/// <summary>
	/// DoNotGenerateAcw means no Java wrapper class is made for the invoker; it only wraps Java
	/// objects that already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/EndNotifier", DoNotGenerateAcw=true)]
	internal class IEndNotifierInvoker : global::Java.Lang.Object, IEndNotifier {

		/// <summary>
		/// The interface's class, looked up once when the type loads and used only by Validate.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/solvinia/TrustDefender/EndNotifier");

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, which can be any class
		/// implementing the interface; method IDs are looked up on it.
		/// </summary>
		IntPtr class_ref;

		public static IEndNotifier GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IEndNotifier> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose object does not implement the interface fails here with
			// InvalidCastException, before any call is made through it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.solvinia.TrustDefender.EndNotifier"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// A global reference must be deleted explicitly; zeroing the field keeps a second
			// Dispose from deleting it again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEndNotifierInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is promoted to a global one so it
			// outlives the current JNI frame, and the local one is then released.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			// The threshold is the wrapped object's own class rather than the interface's,
			// matching the class used for method lookups.
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IEndNotifierInvoker); }
		}

		static Delegate cb_complete_Lcom_solvinia_TrustDefender_Profile_Result_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate is created on first request and cached, so every Java call to complete on a
		/// managed implementation goes through the same wrapper.
		/// </summary>
		static Delegate GetComplete_Lcom_solvinia_TrustDefender_Profile_Result_Handler ()
		{
			if (cb_complete_Lcom_solvinia_TrustDefender_Profile_Result_ == null)
				cb_complete_Lcom_solvinia_TrustDefender_Profile_Result_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Complete_Lcom_solvinia_TrustDefender_Profile_Result_);
			return cb_complete_Lcom_solvinia_TrustDefender_Profile_Result_;
		}

		/// <summary>
		/// Entry point when Java calls complete on a managed implementation; neither reference is
		/// owned here.
		/// </summary>
		static void n_Complete_Lcom_solvinia_TrustDefender_Profile_Result_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves both references owned by the Java caller for the length of the
			// call.
			IEndNotifier __this = global::Java.Lang.Object.GetObject<IEndNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Shared.Droid.Bindings.SolviNia.Profile.Result p0 = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.Profile.Result> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Complete (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached per instance rather than statically, because the ID belongs to this object's
		/// class, which can differ from one wrapped object to the next.
		/// </summary>
		IntPtr id_complete_Lcom_solvinia_TrustDefender_Profile_Result_;
		public unsafe void Complete (global::Shared.Droid.Bindings.SolviNia.Profile.Result p0)
		{
			if (id_complete_Lcom_solvinia_TrustDefender_Profile_Result_ == IntPtr.Zero)
				id_complete_Lcom_solvinia_TrustDefender_Profile_Result_ = JNIEnv.GetMethodID (class_ref, "complete", "(Lcom/solvinia/TrustDefender/Profile$Result;)V");
			// One JValue on the stack carries the single argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_complete_Lcom_solvinia_TrustDefender_Profile_Result_, __args);
		}

	}
}
