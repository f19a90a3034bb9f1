/*
 * Wraps a Java HashMap subclass so managed code can read or replace its "if" field as an
 * IDictionary, create instances, and call its Java "do" method with two strings and a flag. Each
 * member looks up its JNI class, field or method ID the first time it is used, stores it in a
 * static field and reuses it afterwards. Every temporary local reference made for an argument is
 * deleted in a finally block, so it is released even when the Java call throws.
 */
using System;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/S", DoNotGenerateAcw=true)]
public partial class ParameterMap : global::Java.Util.HashMap {
	/// <summary>
	/// Cached ID of the Java field "if". It stays zero until the getter or setter first runs, and
	/// both accessors share it.
	/// </summary>
	static IntPtr if_jfieldId;
	[global::Android.Runtime.Register ("if")]
	public global::System.Collections.IDictionary Inner {
		get {
			if (if_jfieldId == IntPtr.Zero)
				if_jfieldId = JNIEnv.GetFieldID (class_ref, "if", "Ljava/util/HashMap;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, if_jfieldId);
			// TransferLocalRef hands the local reference from GetObjectField to the returned
			// dictionary wrapper, so the getter does not delete it itself.
			return global::Android.Runtime.JavaDictionary.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (if_jfieldId == IntPtr.Zero)
				if_jfieldId = JNIEnv.GetFieldID (class_ref, "if", "Ljava/util/HashMap;");
			// The managed dictionary becomes a temporary local reference. SetField stores the Java
			// object in the field, and the finally block frees only the temporary reference, not
			// the object the field now holds.
			IntPtr native_value = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, if_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	/// <summary>
	/// Cached class handle that FindClass fills through the ref argument, so the class lookup
	/// happens once per process and is then reused.
	/// </summary>
	internal static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/S", ref java_class_handle);
		}
	}

	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (ParameterMap); }
	}

	/// <summary>
	/// Lets the runtime wrap a Java object that already exists, with the transfer mode deciding who
	/// owns the given reference.
	/// </summary>
	protected ParameterMap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	static IntPtr id_ctor;
	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe ParameterMap () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// If a handle is already set, a Java object exists for this wrapper, so a second one is
		// not created.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		// For a managed subclass the Java instance is created from the subclass's own type with
		// the "()V" signature, because the cached id_ctor belongs to this class.
		if ((((object) this).GetType () != typeof (ParameterMap))) {
			SetHandle (
					JNIEnv.StartCreateInstance (((object) this).GetType (), "()V"),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			return;
		}
		// Only exact ParameterMap instances reach this point, and they use the constructor ID
		// cached for this class.
		if (id_ctor == IntPtr.Zero)
			id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
		SetHandle (
				JNIEnv.StartCreateInstance (class_ref, id_ctor),
				JniHandleOwnership.TransferLocalRef);
		JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor);
	}

	static IntPtr id_do_Ljava_lang_String_Ljava_lang_String_Z;
	[global::Android.Runtime.Register ("do", "(Ljava/lang/String;Ljava/lang/String;Z)Lcom/solvinia/TrustDefender/internal/S;", "")]
	public unsafe ParameterMap Add (string p0, string p1, bool p2)
	{
		if (id_do_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
			id_do_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "do", "(Ljava/lang/String;Ljava/lang/String;Z)Lcom/solvinia/TrustDefender/internal/S;");
		// Both strings become Java local references before the call. They are deleted in the
		// finally block after the result is wrapped.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		try {
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			// The returned Java object is wrapped as a ParameterMap, and the wrapper takes
			// ownership of the local reference.
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ParameterMap> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_do_Ljava_lang_String_Ljava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}

}
}
