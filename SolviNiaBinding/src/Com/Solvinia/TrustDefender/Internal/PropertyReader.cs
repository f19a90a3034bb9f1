/*
 * Binds a Java class derived from the type bound by ReflectionBridge, exposing two static boolean
 * checks and one instance lookup from string to string. Each member calls its Java method through
 * a JNI method ID that is cached on first use.
 */
using System;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/P", DoNotGenerateAcw=true)]
public partial class PropertyReader : global::Com.Solvinia.TrustDefender.Internal.ReflectionBridge {
	internal static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/P", ref java_class_handle);
		}
	}

	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (PropertyReader); }
	}

	protected PropertyReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	/// <summary>
	/// Java has two methods named "for" here, told apart only by signature, so each has its own
	/// cached ID: id_for and id_for_Ljava_lang_String_.
	/// </summary>
	static IntPtr id_for;
	[global::Android.Runtime.Register ("for", "()Z", "")]
	public static bool IsAvailable ()
	{
		// Static methods are resolved with GetStaticMethodID and invoked on the class reference,
		// so no instance Handle is needed.
		if (id_for == IntPtr.Zero)
			id_for = JNIEnv.GetStaticMethodID (class_ref, "for", "()Z");
		return JNIEnv.CallStaticBooleanMethod ( class_ref, id_for);
	}

	static IntPtr id_for_Ljava_lang_String_;
	[global::Android.Runtime.Register ("for", "(Ljava/lang/String;)Ljava/lang/String;", "")]
	public unsafe string GetValue (string p0)
	{
		if (id_for_Ljava_lang_String_ == IntPtr.Zero)
			id_for_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "for", "(Ljava/lang/String;)Ljava/lang/String;");
		// The argument becomes a Java local reference that is deleted in finally. The returned
		// Java string is converted and released by GetString.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_for_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	static IntPtr id_new;
	[global::Android.Runtime.Register ("new", "()Z", "")]
	public static bool IsSupported ()
	{
		if (id_new == IntPtr.Zero)
			id_new = JNIEnv.GetStaticMethodID (class_ref, "new", "()Z");
		return JNIEnv.CallStaticBooleanMethod ( class_ref, id_new);
	}

}
}
