/*
 * Exposes the SDK's Java status-code enum to C# through JNI. Every path goes through class_ref,
 * which resolves the Java class by name. Each constant's getter looks up its static field ID on
 * first use, keeps it in a matching static field, and then reads the field afresh on every call.
 * ValueOf and Values call the Java enum's own static methods in the same way, caching their method
 * IDs. Every Java reference that comes back is handed to the runtime's wrapping call, which takes
 * ownership of it.
 */
using System;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
	/// <summary>
	/// Wraps the Java enum of SDK status codes. Each value is read from its Java static field, and
	/// the runtime keeps one peer per Java constant, so the values can be compared and used as
	/// dictionary keys.
	/// </summary>
	[Register ("com/solvinia/TrustDefender/THMStatusCode", DoNotGenerateAcw=true)]
	public sealed class THMStatusCode : global::Java.Lang.Enum
	{
		/// <summary>
		/// Cached JNI field IDs, one per constant. IntPtr.Zero means the ID has not been looked up
		/// yet, and only that constant's getter fills it in.
		/// </summary>
		static IntPtr THM_CERTIFICATE_MISMATCH_jfieldId;
		static IntPtr THM_CONFIGURATION_ERROR_jfieldId;
		static IntPtr THM_CONNECTION_ERROR_jfieldId;
		static IntPtr THM_END_NOTIFIER_NOT_FOUND_jfieldId;
		static IntPtr THM_HOST_NOT_FOUND_ERROR_jfieldId;
		static IntPtr THM_HOST_VERIFICATION_ERROR_jfieldId;
		static IntPtr THM_INTERRUPTED_ERROR_jfieldId;
		static IntPtr THM_NETWORK_TIMEOUT_ERROR_jfieldId;
		static IntPtr THM_OK_jfieldId;
		static IntPtr THM_PARTIAL_PROFILE_jfieldId;

		[Register ("THM_CERTIFICATE_MISMATCH")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMCertificateMismatch {
			get {
				// The field ID is looked up only on the first read. Later reads skip
				// GetStaticFieldID and go straight to reading the field.
				if (THM_CERTIFICATE_MISMATCH_jfieldId == IntPtr.Zero)
					THM_CERTIFICATE_MISMATCH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_CERTIFICATE_MISMATCH", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				// The Java field is read on every call and gives a new local reference, so the
				// property keeps no managed copy of the value.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_CERTIFICATE_MISMATCH_jfieldId);
				// TransferLocalRef gives the local reference from the field read to GetObject,
				// which takes ownership of it. For that reason the getter does not delete the
				// reference itself.
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_CONFIGURATION_ERROR")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMConfigurationError {
			get {
				if (THM_CONFIGURATION_ERROR_jfieldId == IntPtr.Zero)
					THM_CONFIGURATION_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_CONFIGURATION_ERROR", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_CONFIGURATION_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_CONNECTION_ERROR")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMConnectionError {
			get {
				if (THM_CONNECTION_ERROR_jfieldId == IntPtr.Zero)
					THM_CONNECTION_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_CONNECTION_ERROR", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_CONNECTION_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_END_NOTIFIER_NOT_FOUND")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMEndNotifierNotFound {
			get {
				if (THM_END_NOTIFIER_NOT_FOUND_jfieldId == IntPtr.Zero)
					THM_END_NOTIFIER_NOT_FOUND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_END_NOTIFIER_NOT_FOUND", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_END_NOTIFIER_NOT_FOUND_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_HOST_NOT_FOUND_ERROR")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMHostNotFoundError {
			get {
				if (THM_HOST_NOT_FOUND_ERROR_jfieldId == IntPtr.Zero)
					THM_HOST_NOT_FOUND_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_HOST_NOT_FOUND_ERROR", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_HOST_NOT_FOUND_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_HOST_VERIFICATION_ERROR")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMHostVerificationError {
			get {
				if (THM_HOST_VERIFICATION_ERROR_jfieldId == IntPtr.Zero)
					THM_HOST_VERIFICATION_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_HOST_VERIFICATION_ERROR", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_HOST_VERIFICATION_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_INTERRUPTED_ERROR")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMInterruptedError {
			get {
				if (THM_INTERRUPTED_ERROR_jfieldId == IntPtr.Zero)
					THM_INTERRUPTED_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_INTERRUPTED_ERROR", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_INTERRUPTED_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_NETWORK_TIMEOUT_ERROR")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMNetworkTimeoutError {
			get {
				if (THM_NETWORK_TIMEOUT_ERROR_jfieldId == IntPtr.Zero)
					THM_NETWORK_TIMEOUT_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_NETWORK_TIMEOUT_ERROR", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_NETWORK_TIMEOUT_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_OK")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode ThmOk {
			get {
				if (THM_OK_jfieldId == IntPtr.Zero)
					THM_OK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_OK", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_OK_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("THM_PARTIAL_PROFILE")]
		public static global::Shared.Droid.Bindings.SolviNia.THMStatusCode THMPartialProfile {
			get {
				if (THM_PARTIAL_PROFILE_jfieldId == IntPtr.Zero)
					THM_PARTIAL_PROFILE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_PARTIAL_PROFILE", "Lcom/solvinia/TrustDefender/THMStatusCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_PARTIAL_PROFILE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Passed by ref to FindClass so the class handle found on first use is stored here and
		/// reused by every later class_ref read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/THMStatusCode", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class that the Java.Lang.Object base uses when it resolves members for
		/// instances of this binding.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass. Together they let the runtime tell this
		/// exact binding apart from a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (THMStatusCode); }
		}

		/// <summary>
		/// Used by GetObject to wrap a Java reference that already exists. It is internal, so C#
		/// code gets constants only from the properties, ValueOf or Values. transfer states whether
		/// the wrapper takes ownership of javaReference.
		/// </summary>
		internal THMStatusCode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/THMStatusCode;", "")]
		public static unsafe global::Shared.Droid.Bindings.SolviNia.THMStatusCode ValueOf (string name)
		{
			// The method ID for the static valueOf is resolved once and reused, in the same way as
			// the field IDs above.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/THMStatusCode;");
			// The managed name is copied into a new Java string. It is a local reference that this
			// method owns, so it is deleted in the finally block.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Space for the single argument is on the stack and is valid only for the duration
				// of this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_name);
				// Java's Enum.valueOf throws for a name that matches no constant. In that case the
				// exception leaves here and the finally block still frees native_name.
				global::Shared.Droid.Bindings.SolviNia.THMStatusCode __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (JNIEnv.CallStaticObjectMethod (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Deleting the local reference on every exit, including a throw, keeps repeated
				// lookups from piling up local references.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static IntPtr id_values;
		[Register ("values", "()[Lcom/solvinia/TrustDefender/THMStatusCode;", "")]
		public static unsafe global::Shared.Droid.Bindings.SolviNia.THMStatusCode[] Values ()
		{
			// The method ID is cached like the others. It is resolved on the first call only.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/solvinia/TrustDefender/THMStatusCode;");
			// Java's values() returns a new array in declaration order on each call. GetArray
			// takes over that array's local reference and copies its elements into a new managed
			// THMStatusCode array.
			return (global::Shared.Droid.Bindings.SolviNia.THMStatusCode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Shared.Droid.Bindings.SolviNia.THMStatusCode));
		}
	}
}
