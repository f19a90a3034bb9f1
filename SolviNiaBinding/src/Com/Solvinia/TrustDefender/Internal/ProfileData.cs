/*
 * Exposes thirteen Java fields of a single Java object as managed read-write properties: five
 * strings, two longs, one int, one short array, one HashSet and three ArrayLists. Every property
 * follows the same path. It looks up its own JNI field ID on first use, caches it in a static
 * field shared by its getter and setter, and then reads or writes the field on this object's
 * Handle. Reference-typed values go through a temporary local reference that the setter deletes in
 * a finally block. Primitive fields are read and written directly. The only constructor is the
 * protected handle-wrapping one, so instances come from existing Java objects rather than from
 * managed code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/P3", DoNotGenerateAcw=true)]
public partial class ProfileData : global::Java.Lang.Object {
	/// <summary>
	/// Field IDs are per field, so each property keeps its own cached ID even where two fields
	/// share a JNI type signature.
	/// </summary>
	static IntPtr byte_jfieldId;
	[global::Android.Runtime.Register ("byte")]
	public global::Java.Util.HashSet Entries {
		get {
			if (byte_jfieldId == IntPtr.Zero)
				byte_jfieldId = JNIEnv.GetFieldID (class_ref, "byte", "Ljava/util/HashSet;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, byte_jfieldId);
			// The getter returns a Java.Util.HashSet wrapper around the Java set, not a set
			// converted to managed types.
			return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (byte_jfieldId == IntPtr.Zero)
				byte_jfieldId = JNIEnv.GetFieldID (class_ref, "byte", "Ljava/util/HashSet;");
			// The value is already a Java object, so the general JNIEnv.ToLocalJniHandle is used
			// instead of a collection converter.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, byte_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr case_jfieldId;
	[global::Android.Runtime.Register ("case")]
	public int Count {
		get {
			if (case_jfieldId == IntPtr.Zero)
				case_jfieldId = JNIEnv.GetFieldID (class_ref, "case", "I");
			return JNIEnv.GetIntField (Handle, case_jfieldId);
		}
		set {
			if (case_jfieldId == IntPtr.Zero)
				case_jfieldId = JNIEnv.GetFieldID (class_ref, "case", "I");
			JNIEnv.SetField (Handle, case_jfieldId, value);
		}
	}

	static IntPtr char_jfieldId;
	[global::Android.Runtime.Register ("char")]
	public IList<short> Codes {
		get {
			if (char_jfieldId == IntPtr.Zero)
				char_jfieldId = JNIEnv.GetFieldID (class_ref, "char", "[S");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, char_jfieldId);
			// JavaArray<short> wraps the returned Java array and takes ownership of its local
			// reference.
			return JavaArray<short>.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (char_jfieldId == IntPtr.Zero)
				char_jfieldId = JNIEnv.GetFieldID (class_ref, "char", "[S");
			// The managed list is turned into a local reference to a Java short[], which is stored
			// in the field and then freed in finally.
			IntPtr native_value = global::Android.Runtime.JavaArray<short>.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, char_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr do_jfieldId;
	[global::Android.Runtime.Register ("do")]
	public IList Items {
		get {
			if (do_jfieldId == IntPtr.Zero)
				do_jfieldId = JNIEnv.GetFieldID (class_ref, "do", "Ljava/util/ArrayList;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, do_jfieldId);
			return global::Android.Runtime.JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (do_jfieldId == IntPtr.Zero)
				do_jfieldId = JNIEnv.GetFieldID (class_ref, "do", "Ljava/util/ArrayList;");
			// JavaList.ToLocalJniHandle produces the Java list that is stored. Only the temporary
			// local reference is deleted afterwards.
			IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, do_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr else_jfieldId;
	[global::Android.Runtime.Register ("else")]
	public string Identifier {
		get {
			if (else_jfieldId == IntPtr.Zero)
				else_jfieldId = JNIEnv.GetFieldID (class_ref, "else", "Ljava/lang/String;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, else_jfieldId);
			// GetString with TransferLocalRef converts the Java string to a managed string and
			// releases the local reference.
			return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (else_jfieldId == IntPtr.Zero)
				else_jfieldId = JNIEnv.GetFieldID (class_ref, "else", "Ljava/lang/String;");
			// NewString makes a temporary Java string for the value, and the finally block deletes
			// it once SetField has stored it.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, else_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr for_jfieldId;
	[global::Android.Runtime.Register ("for")]
	public long StartTime {
		get {
			if (for_jfieldId == IntPtr.Zero)
				for_jfieldId = JNIEnv.GetFieldID (class_ref, "for", "J");
			return JNIEnv.GetLongField (Handle, for_jfieldId);
		}
		set {
			if (for_jfieldId == IntPtr.Zero)
				for_jfieldId = JNIEnv.GetFieldID (class_ref, "for", "J");
			JNIEnv.SetField (Handle, for_jfieldId, value);
		}
	}

	static IntPtr goto_jfieldId;
	[global::Android.Runtime.Register ("goto")]
	public IList Values {
		get {
			if (goto_jfieldId == IntPtr.Zero)
				goto_jfieldId = JNIEnv.GetFieldID (class_ref, "goto", "Ljava/util/ArrayList;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, goto_jfieldId);
			return global::Android.Runtime.JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (goto_jfieldId == IntPtr.Zero)
				goto_jfieldId = JNIEnv.GetFieldID (class_ref, "goto", "Ljava/util/ArrayList;");
			IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, goto_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	/// <summary>
	/// This static if_jfieldId belongs only to this class. It is separate from the field of the
	/// same name in ParameterMap, which refers to a HashMap field on a different class.
	/// </summary>
	static IntPtr if_jfieldId;
	[global::Android.Runtime.Register ("if")]
	public string Label {
		get {
			if (if_jfieldId == IntPtr.Zero)
				if_jfieldId = JNIEnv.GetFieldID (class_ref, "if", "Ljava/lang/String;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, if_jfieldId);
			return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (if_jfieldId == IntPtr.Zero)
				if_jfieldId = JNIEnv.GetFieldID (class_ref, "if", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, if_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr int_jfieldId;
	[global::Android.Runtime.Register ("int")]
	public long EndTime {
		// Same "J" type as StartTime, but it is a different Java field ("int"), so it needs its
		// own cached ID.
		get {
			if (int_jfieldId == IntPtr.Zero)
				int_jfieldId = JNIEnv.GetFieldID (class_ref, "int", "J");
			return JNIEnv.GetLongField (Handle, int_jfieldId);
		}
		set {
			if (int_jfieldId == IntPtr.Zero)
				int_jfieldId = JNIEnv.GetFieldID (class_ref, "int", "J");
			JNIEnv.SetField (Handle, int_jfieldId, value);
		}
	}

	static IntPtr long_jfieldId;
	[global::Android.Runtime.Register ("long")]
	public string Source {
		get {
			if (long_jfieldId == IntPtr.Zero)
				long_jfieldId = JNIEnv.GetFieldID (class_ref, "long", "Ljava/lang/String;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, long_jfieldId);
			return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (long_jfieldId == IntPtr.Zero)
				long_jfieldId = JNIEnv.GetFieldID (class_ref, "long", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, long_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	/// <summary>
	/// Third ArrayList-typed field, handled the same way as Items and Values.
	/// </summary>
	static IntPtr new_jfieldId;
	[global::Android.Runtime.Register ("new")]
	public IList Extras {
		get {
			if (new_jfieldId == IntPtr.Zero)
				new_jfieldId = JNIEnv.GetFieldID (class_ref, "new", "Ljava/util/ArrayList;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, new_jfieldId);
			return global::Android.Runtime.JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (new_jfieldId == IntPtr.Zero)
				new_jfieldId = JNIEnv.GetFieldID (class_ref, "new", "Ljava/util/ArrayList;");
			IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, new_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr this_jfieldId;
	[global::Android.Runtime.Register ("this")]
	public string Description {
		get {
			if (this_jfieldId == IntPtr.Zero)
				this_jfieldId = JNIEnv.GetFieldID (class_ref, "this", "Ljava/lang/String;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, this_jfieldId);
			return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (this_jfieldId == IntPtr.Zero)
				this_jfieldId = JNIEnv.GetFieldID (class_ref, "this", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, this_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	static IntPtr try_jfieldId;
	[global::Android.Runtime.Register ("try")]
	public string Tag {
		get {
			if (try_jfieldId == IntPtr.Zero)
				try_jfieldId = JNIEnv.GetFieldID (class_ref, "try", "Ljava/lang/String;");
			IntPtr __ret = JNIEnv.GetObjectField (Handle, try_jfieldId);
			return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (try_jfieldId == IntPtr.Zero)
				try_jfieldId = JNIEnv.GetFieldID (class_ref, "try", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, try_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	/// <summary>
	/// Class handle cached by FindClass. It is shared by every field lookup in this class and by
	/// ThresholdClass.
	/// </summary>
	internal static IntPtr java_class_handle;
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/P3", ref java_class_handle);
		}
	}

	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return typeof (ProfileData); }
	}

	/// <summary>
	/// Wraps an existing Java object; the transfer mode decides whether this wrapper takes over the
	/// passed reference.
	/// </summary>
	protected ProfileData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
}
}
