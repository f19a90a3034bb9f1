using System;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
	/// <summary>
	/// Binds the Java singleton com/solvinia/TrustDefender/TrustDefender. Init hands the SDK a
	/// Config; DoProfileRequest starts a profile and returns at once, and the outcome arrives later
	/// through the IEndNotifier, on a thread of the SDK.
	/// </summary>
	[Register ("com/solvinia/TrustDefender/TrustDefender", DoNotGenerateAcw=true)]
	public sealed class TrustDefender : global::Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/TrustDefender", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TrustDefender); }
		}

		internal TrustDefender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getInstance;
		/// <summary>
		/// The one Java instance. Each read wraps a new local reference, and the runtime hands back
		/// the same peer for it every time.
		/// </summary>
		public static global::Shared.Droid.Bindings.SolviNia.TrustDefender Instance {
			[Register ("getInstance", "()Lcom/solvinia/TrustDefender/TrustDefender;", "")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/solvinia/TrustDefender/TrustDefender;");
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.TrustDefender> (JNIEnv.CallStaticObjectMethod (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_init_Lcom_solvinia_TrustDefender_Config_;
		[Register ("init", "(Lcom/solvinia/TrustDefender/Config;)Lcom/solvinia/TrustDefender/THMStatusCode;", "")]
		public unsafe global::Shared.Droid.Bindings.SolviNia.THMStatusCode Init (global::Shared.Droid.Bindings.SolviNia.Config p0)
		{
			if (id_init_Lcom_solvinia_TrustDefender_Config_ == IntPtr.Zero)
				id_init_Lcom_solvinia_TrustDefender_Config_ = JNIEnv.GetMethodID (class_ref, "init", "(Lcom/solvinia/TrustDefender/Config;)Lcom/solvinia/TrustDefender/THMStatusCode;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Shared.Droid.Bindings.SolviNia.THMStatusCode __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (JNIEnv.CallObjectMethod (Handle, id_init_Lcom_solvinia_TrustDefender_Config_, __args), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		static IntPtr id_doProfileRequest_Lcom_solvinia_TrustDefender_ProfilingOptions_Lcom_solvinia_TrustDefender_EndNotifier_;
		/// <summary>
		/// Starts a profile. The Profile returned names the session at once; the notifier's Complete
		/// is called once the profile has ended.
		/// </summary>
		[Register ("doProfileRequest", "(Lcom/solvinia/TrustDefender/ProfilingOptions;Lcom/solvinia/TrustDefender/EndNotifier;)Lcom/solvinia/TrustDefender/Profile;", "")]
		public unsafe global::Shared.Droid.Bindings.SolviNia.Profile DoProfileRequest (global::Shared.Droid.Bindings.SolviNia.ProfilingOptions p0, global::Shared.Droid.Bindings.SolviNia.IEndNotifier p1)
		{
			if (id_doProfileRequest_Lcom_solvinia_TrustDefender_ProfilingOptions_Lcom_solvinia_TrustDefender_EndNotifier_ == IntPtr.Zero)
				id_doProfileRequest_Lcom_solvinia_TrustDefender_ProfilingOptions_Lcom_solvinia_TrustDefender_EndNotifier_ = JNIEnv.GetMethodID (class_ref, "doProfileRequest", "(Lcom/solvinia/TrustDefender/ProfilingOptions;Lcom/solvinia/TrustDefender/EndNotifier;)Lcom/solvinia/TrustDefender/Profile;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			global::Shared.Droid.Bindings.SolviNia.Profile __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.Profile> (JNIEnv.CallObjectMethod (Handle, id_doProfileRequest_Lcom_solvinia_TrustDefender_ProfilingOptions_Lcom_solvinia_TrustDefender_EndNotifier_, __args), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			return __ret;
		}
	}
}
