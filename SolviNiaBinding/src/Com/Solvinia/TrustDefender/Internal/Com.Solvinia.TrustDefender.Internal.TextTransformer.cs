/*
 * Forwards six static Java methods to managed callers. Five take a string or an int and return a
 * string or a bool, and one converts a byte array to a string. Each method looks up its static
 * method ID once by exact JNI signature and caches it, which is how the two Java overloads named
 * "for" stay apart. It then converts the managed arguments to JNI values, makes the call and
 * converts the result back. The string arguments are copied into temporary Java strings that are
 * deleted after the call.
 */
using Android.Runtime;
using System;

namespace Com.Solvinia.TrustDefender.Internal
{
	[Register("com/solvinia/TrustDefender/internal/DN", DoNotGenerateAcw=true)]
	public class TextTransformer : global::Java.Lang.Object
	{
		/// <summary>
		/// One cached method ID per Java overload. The two "for" methods need separate fields
		/// because their signatures differ: one takes an int and one takes a String.
		/// </summary>
		static IntPtr id_byte_Ljava_lang_String_;
		static IntPtr id_do_Ljava_lang_String_;
		static IntPtr id_for_I;
		static IntPtr id_for_Ljava_lang_String_;
		static IntPtr id_if_Ljava_lang_String_;
		static IntPtr id_int_arrayB;

		[Register ("byte", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string Normalize (string p0)
		{
			if (id_byte_Ljava_lang_String_ == IntPtr.Zero)
				id_byte_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "byte", "(Ljava/lang/String;)Ljava/lang/String;");
			// The managed string is copied into a new Java string local reference. The finally
			// block always deletes it, even when the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The returned Java string is converted to managed and its local reference
				// released. A null return gives null.
				var __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_byte_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("do", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsValid (string p0)
		{
			if (id_do_Ljava_lang_String_ == IntPtr.Zero)
				id_do_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "do", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The Java boolean result is returned as-is and needs no reference cleanup.
				var __rm = JNIEnv.CallStaticBooleanMethod  (class_ref, id_do_Ljava_lang_String_, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("for", "(I)Ljava/lang/String;", "")]
		public static unsafe string FromCode (int p0)
		{
			if (id_for_I == IntPtr.Zero)
				id_for_I = JNIEnv.GetStaticMethodID (class_ref, "for", "(I)Ljava/lang/String;");
			// The int is passed directly as a JNI value, so no local reference has to be created
			// or deleted here.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_for_I, __args), JniHandleOwnership.TransferLocalRef);
		}

		[Register ("for", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] ToBytes (string p0)
		{
			// Looked up with signature (Ljava/lang/String;)[B, so it reaches the "for" overload
			// that returns a byte array.
			if (id_for_Ljava_lang_String_ == IntPtr.Zero)
				id_for_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "for", "(Ljava/lang/String;)[B");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The Java byte[] is copied into a new managed byte array and its local reference
				// released. A null Java array gives null.
				var __rm = (byte[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_for_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef, typeof (byte));
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("if", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string Transform (string p0)
		{
			if (id_if_Ljava_lang_String_ == IntPtr.Zero)
				id_if_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "if", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				var __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_if_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		[Register ("int", "([B)Ljava/lang/String;", "")]
		public static unsafe string FromBytes (byte[] p0)
		{
			if (id_int_arrayB == IntPtr.Zero)
				id_int_arrayB = JNIEnv.GetStaticMethodID (class_ref, "int", "([B)Ljava/lang/String;");
			// NewArray copies the managed bytes into a new Java byte[]. A null p0 gives no Java
			// array, and null is passed to Java.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_int_arrayB, __args), JniHandleOwnership.TransferLocalRef);
			// After the call, the Java array's contents are copied back into p0, so changes the
			// Java method made to the array show up in the caller's array. Only then is the local
			// reference deleted.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			// Keeps p0 reachable until the copy-back above has finished.
			GC.KeepAlive (p0);
			return __rm;
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/DN", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TextTransformer); }
		}

		protected TextTransformer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
