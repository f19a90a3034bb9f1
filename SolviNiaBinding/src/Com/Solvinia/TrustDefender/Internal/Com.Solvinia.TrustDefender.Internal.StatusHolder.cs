/*
 * Wraps a Java class and its nested types for managed code. The outer class exposes only a static
 * string field, read as Key. The nested types are a Java enum with five constants, three Java
 * objects with public constructors and one with no public constructor. Every member resolves its
 * JNI class, field or method ID lazily and caches it in a static field. Each public constructor
 * follows the same sequence: skip creation when a handle already exists, pack the arguments in
 * signature order, then allocate and construct the Java object.
 */
using Android.Runtime;
using System;

namespace Com.Solvinia.TrustDefender.Internal
{
	[Register("com/solvinia/TrustDefender/internal/CG", DoNotGenerateAcw=true)]
	public class StatusHolder : global::Java.Lang.Object
	{
		/// <summary>
		/// Cached ID of the Java static String field "for". Zero until Key is first read.
		/// </summary>
		static IntPtr for_jfieldId;

		[Register ("for", "Ljava/lang/String;", "")]
		public static string Key {
			get {
				if (for_jfieldId == IntPtr.Zero)
					for_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "for", "Ljava/lang/String;");
				// The Java string comes back as a local reference. GetString converts it and
				// releases it, and a null field gives a null managed string.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, for_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CG", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (StatusHolder); }
		}

		protected StatusHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Wraps a Java enum. Its constants are fetched from Java static fields, not defined in
		/// managed code.
		/// </summary>
		[Register("com/solvinia/TrustDefender/internal/CG$E", DoNotGenerateAcw=true)]
		public sealed class EnforcementMode : global::Java.Lang.Enum
		{
			/// <summary>
			/// Each field below caches one JNI ID and is filled the first time its member is used.
			/// </summary>
			static IntPtr id_identifier;
			static IntPtr ENFORCING_jfieldId;
			static IntPtr NONE_jfieldId;
			static IntPtr NOT_CHECKED_jfieldId;
			static IntPtr PERMISSIVE_jfieldId;
			static IntPtr UNKNOWN_jfieldId;

			[Register ("ENFORCING", "Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode Enforcing {
				get {
					// Every enum getter here repeats the same two steps: look up the static field
					// ID once, then read the field on each call and wrap the local reference.
					if (ENFORCING_jfieldId == IntPtr.Zero)
						ENFORCING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ENFORCING", "Lcom/solvinia/TrustDefender/internal/CG$E;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ENFORCING_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NONE", "Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode None {
				get {
					if (NONE_jfieldId == IntPtr.Zero)
						NONE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/solvinia/TrustDefender/internal/CG$E;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NONE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NOT_CHECKED", "Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode NotChecked {
				get {
					if (NOT_CHECKED_jfieldId == IntPtr.Zero)
						NOT_CHECKED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOT_CHECKED", "Lcom/solvinia/TrustDefender/internal/CG$E;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NOT_CHECKED_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("PERMISSIVE", "Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode Permissive {
				get {
					if (PERMISSIVE_jfieldId == IntPtr.Zero)
						PERMISSIVE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PERMISSIVE", "Lcom/solvinia/TrustDefender/internal/CG$E;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PERMISSIVE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("UNKNOWN", "Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode Unknown {
				get {
					if (UNKNOWN_jfieldId == IntPtr.Zero)
						UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lcom/solvinia/TrustDefender/internal/CG$E;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNKNOWN_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached IDs of the static methods valueOf(String) and values().
			/// </summary>
			static IntPtr id_valueOf_Ljava_lang_String_;
			static IntPtr id_values;
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Hides the outer class_ref with the nested enum's own Java class, so all lookups in
			/// this type resolve against the enum rather than the outer class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CG$E", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (EnforcementMode); }
			}

			internal EnforcementMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			[Register ("identifier", "()Ljava/lang/String;", "")]
			public string Identifier ()
			{
				// Calls the Java method "identifier" on this constant and converts the returned
				// Java string to a managed string. A null return gives null.
				if (id_identifier == IntPtr.Zero)
					id_identifier = JNIEnv.GetMethodID (class_ref, "identifier", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_identifier), JniHandleOwnership.TransferLocalRef);
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static unsafe global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode ValueOf (string name)
			{

				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/internal/CG$E;");
				// The managed name is copied into a new Java string. The finally block deletes
				// that local reference even if the Java call throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_name);
					// A name that matches no constant makes the Java enum valueOf throw, so no
					// wrapper is returned for it.
					var __rm = global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __rm;
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[Register ("values", "()[Lcom/solvinia/TrustDefender/internal/CG$E;", "")]
			public static global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/solvinia/TrustDefender/internal/CG$E;");
				// The Java array returned by values() is converted into a managed array of
				// wrappers, one per constant. Its local reference is released by TransferLocalRef.
				return (global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Solvinia.TrustDefender.Internal.StatusHolder.EnforcementMode));
			}

		}
		/// <summary>
		/// Wraps a nested Java class whose only public constructor takes four ints and a bool.
		/// </summary>
		[Register("com/solvinia/TrustDefender/internal/CG$I", DoNotGenerateAcw=true)]
		public sealed class CheckOptions : global::Java.Lang.Object
		{
			[Register (".ctor", "(IIIIZ)V", "")]
			public unsafe CheckOptions (int p0, int p1, int p2, int p3, bool p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A set handle means the runtime is wrapping an existing Java object, so the
				// constructor must not create another one.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "(IIIIZ)V";
				// Five JValues match the five parameters of "(IIIIZ)V": p0 to p3 as Java ints and
				// p4 as a Java boolean. They must stay in this order, because JNI reads the
				// arguments by position.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);

				// For a runtime type other than CheckOptions, the Java object is created from that
				// type's registered Java class with the same signature.
				if (GetType () != typeof (CheckOptions)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, __args);
					return;
				}
				// The constructor ID is fetched once and reused. StartCreateInstance allocates the
				// object, and FinishCreateInstance runs the constructor with the same arguments.
				if (id_ctor_IIIIZ == IntPtr.Zero)
					id_ctor_IIIIZ = JNIEnv.GetMethodID (class_ref, "<init>", "(IIIIZ)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_IIIIZ, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, (IntPtr) class_ref, id_ctor_IIIIZ, __args);
			}

			static IntPtr id_ctor_IIIIZ;
			internal new static IntPtr java_class_handle;

			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CG$I", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (CheckOptions); }
			}

			internal CheckOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
		/// <summary>
		/// Wraps a nested Java class that has only the handle constructor, so managed code can hold
		/// instances only when Java passes them back.
		/// </summary>
		[Register("com/solvinia/TrustDefender/internal/CG$L", DoNotGenerateAcw=true)]
		public sealed class PlaceholderType : global::Java.Lang.Object
		{
			internal new static IntPtr java_class_handle;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CG$L", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (PlaceholderType); }
			}

			internal PlaceholderType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
		/// <summary>
		/// Wraps a nested Java class built from two doubles, a boxed Java Float and two bools.
		/// </summary>
		[Register("com/solvinia/TrustDefender/internal/CG$O", DoNotGenerateAcw=true)]
		public sealed class ScoreOptions : global::Java.Lang.Object
		{
			[Register (".ctor", "(DDLjava/lang/Float;ZZ)V", "")]
			public unsafe ScoreOptions (double p0, double p1, global::Java.Lang.Float p2, bool p3, bool p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// In this signature D is a Java double, Ljava/lang/Float; is the boxed Float
				// object and Z is a boolean. Each JValue below must match its position.
				const string __id = "(DDLjava/lang/Float;ZZ)V";
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// The Float argument goes through its Java handle, not as a primitive float.
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);

				// Subclass path: the same signature and arguments are used against the runtime
				// type's own Java class.
				if (GetType () != typeof (ScoreOptions)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, __args);
					return;
				}
				if (id_ctor_DDLjava_lang_Float_ZZ == IntPtr.Zero)
					id_ctor_DDLjava_lang_Float_ZZ = JNIEnv.GetMethodID (class_ref, "<init>", "(DDLjava/lang/Float;ZZ)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_DDLjava_lang_Float_ZZ, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, (IntPtr) class_ref, id_ctor_DDLjava_lang_Float_ZZ, __args);
				// Keeps the managed Float wrapper reachable until after the Java constructor has
				// run, so its handle in __args is not released while the call is in progress.
				GC.KeepAlive (p2);
			}

			static IntPtr id_ctor_DDLjava_lang_Float_ZZ;
			internal new static IntPtr java_class_handle;

			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CG$O", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ScoreOptions); }
			}

			internal ScoreOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
		/// <summary>
		/// Wraps a nested Java class whose constructor takes an instance of the outer Java class.
		/// </summary>
		[Register("com/solvinia/TrustDefender/internal/CG$W", DoNotGenerateAcw=true)]
		public sealed class OwnerWrapper : global::Java.Lang.Object
		{
			[Register (".ctor", "(Lcom/solvinia/TrustDefender/internal/CG;)V", "")]
			public unsafe OwnerWrapper (global::Com.Solvinia.TrustDefender.Internal.StatusHolder __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// The constructor signature names the outer Java class, so a StatusHolder instance
				// must be supplied as __self.
				const string __id = "(Lcom/solvinia/TrustDefender/internal/CG;)V";
				JValue* __args = stackalloc JValue [1];
				// The outer instance is passed through its Java handle as the single argument.
				__args [0] = new JValue (__self);

				if (GetType () != typeof (OwnerWrapper)) {
					// For a subclass, the signature is built from the JNI name of the runtime
					// type's declaring type. A subclass nested in type X therefore gets "(L" + X's
					// JNI name + ";)V", so it must be nested in a type whose Java class matches
					// what the constructor expects.
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V", __args);
					return;
				}
				// The constructor ID is looked up with the fixed signature in __id and cached for
				// later constructions.
				if (id_ctor_Lcom_solvinia_TrustDefender_internal_CG_ == IntPtr.Zero)
					id_ctor_Lcom_solvinia_TrustDefender_internal_CG_ = JNIEnv.GetMethodID (class_ref, "<init>", __id);
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_solvinia_TrustDefender_internal_CG_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, (IntPtr) class_ref, id_ctor_Lcom_solvinia_TrustDefender_internal_CG_, __args);
				// Keeps the outer wrapper reachable until the Java constructor has used its
				// handle.
				GC.KeepAlive (__self);
			}

			static IntPtr id_ctor_Lcom_solvinia_TrustDefender_internal_CG_;
			internal new static IntPtr java_class_handle;

			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/CG$W", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (OwnerWrapper); }
			}

			internal OwnerWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

	}
}
