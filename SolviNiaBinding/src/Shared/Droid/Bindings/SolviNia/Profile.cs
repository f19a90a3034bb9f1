/*
 * Binds the Java profile class and its nested result class as sealed wrappers with read-only
 * properties. Each wrapper finds its Java class on first use and caches the handle in
 * java_class_handle. Each property getter looks up its JNI method ID on first use and then calls
 * it on the wrapped object. The constructors are internal, so managed code receives these objects
 * from Java rather than creating them.
 */
using System;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
	/// <summary>
	/// Binds com/solvinia/TrustDefender/Profile, the profile that DoProfileRequest has started;
	/// its outcome is the nested Result handed to the IEndNotifier.
	/// </summary>
	[Register ("com/solvinia/TrustDefender/Profile", DoNotGenerateAcw=true)]
	public sealed class Profile : global::Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills the cached handle on the first call and returns the cached one
		/// afterwards.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/Profile", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the runtime which Java class and managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Profile); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether ownership of that reference
		/// passes to the wrapper.
		/// </summary>
		internal Profile (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getSessionID;
		public unsafe string SessionID {
			[Register ("getSessionID", "()Ljava/lang/String;", "")]
			get {
				if (id_getSessionID == IntPtr.Zero)
					id_getSessionID = JNIEnv.GetMethodID (class_ref, "getSessionID", "()Ljava/lang/String;");
				// TransferLocalRef frees the returned string's local reference once it has been
				// converted to a managed string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSessionID), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Binds com/solvinia/TrustDefender/Profile$Result: the status the profile ended with and
		/// its session id.
		/// </summary>
		[Register ("com/solvinia/TrustDefender/Profile$Result", DoNotGenerateAcw=true)]
		public sealed class Result : global::Java.Lang.Object
		{
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					// The "$" in the name is how JNI names a nested Java class.
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/Profile$Result", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Result); }
			}

			internal Result (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_getStatus;
			public unsafe global::Shared.Droid.Bindings.SolviNia.THMStatusCode Status {
				[Register ("getStatus", "()Lcom/solvinia/TrustDefender/THMStatusCode;", "")]
				get {
					if (id_getStatus == IntPtr.Zero)
						id_getStatus = JNIEnv.GetMethodID (class_ref, "getStatus", "()Lcom/solvinia/TrustDefender/THMStatusCode;");
					// The returned status object is wrapped as a managed object, which takes over
					// the local reference.
					return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (JNIEnv.CallObjectMethod (Handle, id_getStatus), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Result keeps its own method ID, apart from Profile's, because a method ID belongs to
			/// the class it was looked up on.
			/// </summary>
			static IntPtr id_getSessionID;
			public unsafe string SessionID {
				[Register ("getSessionID", "()Ljava/lang/String;", "")]
				get {
					if (id_getSessionID == IntPtr.Zero)
						id_getSessionID = JNIEnv.GetMethodID (class_ref, "getSessionID", "()Ljava/lang/String;");
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSessionID), JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}
