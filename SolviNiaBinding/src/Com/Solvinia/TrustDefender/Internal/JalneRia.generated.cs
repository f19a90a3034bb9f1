/*
 * Exposes Java classes from an Android library to C# through JNI. Each wrapper resolves its Java
 * class once by name and lazily caches field and method IDs in static fields. It then reads,
 * writes or invokes Java members through the handle held by Java.Lang.Object. ScriptTokens nests
 * two enum wrappers, TokenKind and KeywordKind, whose static properties fetch Java enum constants,
 * and TokenHolder, whose properties read and write fields of one Java instance. OptionSet2 extends
 * ScanResult, builds its Java peer from a string list and forwards Apply to a Java method.
 */
using System;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {

	/// <summary>
	/// Register maps this managed class to the Java name shown, and DoNotGenerateAcw means no Java
	/// Callable Wrapper is generated, because the Java class already exists in the library.
	/// </summary>
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/TB", DoNotGenerateAcw=true)]
	public class ScriptTokens : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI class reference, filled in by JNIEnv.FindClass the first time class_ref is
		/// read and IntPtr.Zero until then.
		/// </summary>
		internal   static   IntPtr  java_class_handle;
		internal   static   IntPtr  class_ref {
			get {
				// FindClass does the lookup only while java_class_handle is still zero and stores
				// the result through the ref, so later reads reuse the cached reference instead of
				// searching again.
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/TB", ref java_class_handle);

			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this binding level stands for, so calls made on subclasses dispatch
		/// correctly.
		/// </summary>
		protected override System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ScriptTokens); }
		}

		/// <summary>
		/// Used when an existing Java reference is wrapped; transfer decides whether this wrapper
		/// takes ownership of javaReference and releases it.
		/// </summary>
		protected ScriptTokens (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Has no public constructor, so managed code only receives instances that already exist in
		/// Java, through the static properties, ValueOf or Values.
		/// </summary>
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/TB$I", DoNotGenerateAcw=true)]
		public sealed class TokenKind : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for the Java constant registered as "byte", zero until ByteToken is
			/// first read; every constant below repeats this lazy pattern with its own cached ID.
			/// </summary>
			static IntPtr byte_jfieldId;
			[global::Android.Runtime.Register ("byte")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind ByteToken {
				get {
					// The descriptor must match the Java field type exactly or GetStaticFieldID
					// fails. The ID stays valid for the class, so it is resolved once and reused.
					if (byte_jfieldId == IntPtr.Zero)
						byte_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "byte", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, byte_jfieldId);
					// GetStaticObjectField returns a fresh local reference, and TransferLocalRef
					// lets GetObject take it over and release it, so repeated reads do not pile up
					// local references.
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr case_jfieldId;
			[global::Android.Runtime.Register ("case")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind CaseToken {
				get {
					if (case_jfieldId == IntPtr.Zero)
						case_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "case", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, case_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr char_jfieldId;
			[global::Android.Runtime.Register ("char")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind CharToken {
				get {
					if (char_jfieldId == IntPtr.Zero)
						char_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "char", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, char_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr do_jfieldId;
			[global::Android.Runtime.Register ("do")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind DoToken {
				get {
					if (do_jfieldId == IntPtr.Zero)
						do_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "do", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, do_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr else_jfieldId;
			[global::Android.Runtime.Register ("else")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind ElseToken {
				get {
					if (else_jfieldId == IntPtr.Zero)
						else_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "else", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, else_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr for_jfieldId;
			[global::Android.Runtime.Register ("for")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind ForToken {
				get {
					if (for_jfieldId == IntPtr.Zero)
						for_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "for", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, for_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr if_jfieldId;
			[global::Android.Runtime.Register ("if")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind IfToken {
				get {
					if (if_jfieldId == IntPtr.Zero)
						if_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "if", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, if_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-constant pattern as above, with its own cache field so that each
			/// property resolves only its own Java field.
			/// </summary>
			static IntPtr int_jfieldId;
			[global::Android.Runtime.Register ("int")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind IntToken {
				get {
					if (int_jfieldId == IntPtr.Zero)
						int_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "int", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, int_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Unlike the constants around it, this is an instance field ID from GetFieldID, so
			/// StatusCode reads and writes a field of this particular enum object through Handle
			/// rather than a static value.
			/// </summary>
			static IntPtr long_jfieldId;
			[global::Android.Runtime.Register ("long")]
			public  global::Shared.Droid.Bindings.SolviNia.THMStatusCode StatusCode {
				get {
					if (long_jfieldId == IntPtr.Zero)
						long_jfieldId = JNIEnv.GetFieldID (class_ref, "long", "Lcom/solvinia/TrustDefender/THMStatusCode;");
					// Reads through Handle, so the wrapper must still hold a live Java reference;
					// if the Java field holds null, GetObject returns null.
					IntPtr __ret = JNIEnv.GetObjectField (Handle, long_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.THMStatusCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (long_jfieldId == IntPtr.Zero)
						long_jfieldId = JNIEnv.GetFieldID (class_ref, "long", "Lcom/solvinia/TrustDefender/THMStatusCode;");
					// ToLocalJniHandle makes a local reference for value that SetField stores into
					// the field; the finally block deletes that local reference even if SetField
					// throws.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, long_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			static IntPtr new_jfieldId;
			[global::Android.Runtime.Register ("new")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind NewToken {
				get {
					if (new_jfieldId == IntPtr.Zero)
						new_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "new", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, new_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr this_jfieldId;
			[global::Android.Runtime.Register ("this")]
			public string Text {
				get {
					if (this_jfieldId == IntPtr.Zero)
						this_jfieldId = JNIEnv.GetFieldID (class_ref, "this", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, this_jfieldId);
					// GetString turns the java.lang.String into a managed string and, with
					// TransferLocalRef, frees the local reference it was given.
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (this_jfieldId == IntPtr.Zero)
						this_jfieldId = JNIEnv.GetFieldID (class_ref, "this", "Ljava/lang/String;");
					// NewString builds a Java string from value as a local reference, which the
					// finally block deletes after SetField has stored it.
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
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind TryToken {
				get {
					if (try_jfieldId == IntPtr.Zero)
						try_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "try", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, try_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// This nested class keeps its own class cache under the "$I" name, separate from the
			/// outer ScriptTokens cache, and all of TokenKind's IDs are resolved against it.
			/// </summary>
			internal   static   IntPtr  java_class_handle;
			internal   static   IntPtr  class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/TB$I", ref java_class_handle);

				}
			}

			protected override System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (TokenKind); }
			}

			/// <summary>
			/// Internal, so only the binding runtime creates these wrappers, around references to
			/// Java enum objects.
			/// </summary>
			internal TokenKind (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			/// <summary>
			/// Returns Java.Lang.Enum rather than TokenKind, matching the registered signature, so
			/// callers must cast the result.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Ljava/lang/Enum;", "")]
			public static unsafe global::Java.Lang.Enum ValueOf (string name)
			{
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Ljava/lang/Enum;");
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					// stackalloc holds the single JValue argument on the stack for the call, which
					// is why the method is marked unsafe.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_name);
					global::Java.Lang.Enum __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Enum> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// Runs after the call whether or not it throws, releasing the Java string made
					// from name.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			static IntPtr id_values;
			[global::Android.Runtime.Register ("values", "()[Lcom/solvinia/TrustDefender/internal/TB$I;", "")]
			public static unsafe global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/solvinia/TrustDefender/internal/TB$I;");
				// GetArray converts the returned Java array into a managed TokenKind[] and,
				// through TransferLocalRef, releases the local array reference.
				return (global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind));
			}

		}

		/// <summary>
		/// Holds only instance fields and has no public constructor, so a usable TokenHolder always
		/// wraps a Java object created elsewhere.
		/// </summary>
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/TB$L", DoNotGenerateAcw=true)]
		public sealed class TokenHolder : global::Java.Lang.Object {

			/// <summary>
			/// Separate from TokenKind's if_jfieldId despite the same name, because each nested
			/// class has its own statics; this one is an instance field ID on the "$L" class.
			/// </summary>
			static IntPtr if_jfieldId;
			[global::Android.Runtime.Register ("if")]
			public  global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind Kind {
				get {
					if (if_jfieldId == IntPtr.Zero)
						if_jfieldId = JNIEnv.GetFieldID (class_ref, "if", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, if_jfieldId);
					// Each read wraps the stored enum reference anew; a null Java field comes back
					// as null.
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.TokenKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (if_jfieldId == IntPtr.Zero)
						if_jfieldId = JNIEnv.GetFieldID (class_ref, "if", "Lcom/solvinia/TrustDefender/internal/TB$I;");
					// The local reference from ToLocalJniHandle is deleted in finally, after
					// SetField has given the Java field its own copy of the reference.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, if_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			static IntPtr new_jfieldId;
			[global::Android.Runtime.Register ("new")]
			public string Text {
				get {
					if (new_jfieldId == IntPtr.Zero)
						new_jfieldId = JNIEnv.GetFieldID (class_ref, "new", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, new_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (new_jfieldId == IntPtr.Zero)
						new_jfieldId = JNIEnv.GetFieldID (class_ref, "new", "Ljava/lang/String;");
					// The Java string is created per assignment and its local reference released
					// right after storing, as in TokenKind.Text.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, new_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			/// <summary>
			/// Cache for the "$L" class, independent of the outer and sibling class caches.
			/// </summary>
			internal   static   IntPtr  java_class_handle;
			internal   static   IntPtr  class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/TB$L", ref java_class_handle);

				}
			}

			protected override System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (TokenHolder); }
			}

			internal TokenHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}


		}

		/// <summary>
		/// Exposes two static constants and three static calls; like TokenKind, it has no public
		/// constructor.
		/// </summary>
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/TB$W", DoNotGenerateAcw=true)]
		public sealed class KeywordKind : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for the constant registered as "if" on the "$W" class, resolved on
			/// first read of IfKeyword.
			/// </summary>
			static IntPtr if_jfieldId;
			[global::Android.Runtime.Register ("if")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind IfKeyword {
				get {
					if (if_jfieldId == IntPtr.Zero)
						if_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "if", "Lcom/solvinia/TrustDefender/internal/TB$W;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, if_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr new_jfieldId;
			[global::Android.Runtime.Register ("new")]
			public static global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind NewKeyword {
				get {
					if (new_jfieldId == IntPtr.Zero)
						new_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "new", "Lcom/solvinia/TrustDefender/internal/TB$W;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, new_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}
			internal   static   IntPtr  java_class_handle;
			internal   static   IntPtr  class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/TB$W", ref java_class_handle);

				}
			}

			protected override System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (KeywordKind); }
			}

			internal KeywordKind (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_for_Ljava_lang_String_;
			/// <summary>
			/// Calls the static Java method registered as "for" with one string and returns the
			/// result as Java.Lang.Enum, leaving the cast to the caller.
			/// </summary>
			[global::Android.Runtime.Register ("for", "(Ljava/lang/String;)Ljava/lang/Enum;", "")]
			public static unsafe global::Java.Lang.Enum Lookup (string p0)
			{
				if (id_for_Ljava_lang_String_ == IntPtr.Zero)
					id_for_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "for", "(Ljava/lang/String;)Ljava/lang/Enum;");
				// The argument string becomes a Java local reference that must outlive the call,
				// so it is deleted only in the finally block.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					global::Java.Lang.Enum __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Enum> (JNIEnv.CallStaticObjectMethod  (class_ref, id_for_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			static IntPtr id_valueOf_Ljava_lang_String_;
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Ljava/lang/Enum;", "")]
			public static unsafe global::Java.Lang.Enum ValueOf (string name)
			{
				if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
					id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Ljava/lang/Enum;");
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_name);
					// Same marshalling as TokenKind.ValueOf, but resolved against the "$W" class,
					// so its result comes from the KeywordKind Java type.
					global::Java.Lang.Enum __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Enum> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			static IntPtr id_values;
			[global::Android.Runtime.Register ("values", "()[Lcom/solvinia/TrustDefender/internal/TB$W;", "")]
			public static unsafe global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind[] Values ()
			{
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/solvinia/TrustDefender/internal/TB$W;");
				// The managed array comes from the Java array that values returns, converted with
				// the element type KeywordKind.
				return (global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Solvinia.TrustDefender.Internal.ScriptTokens.KeywordKind));
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='TL']"
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/TL", DoNotGenerateAcw=true)]
	public class OptionSet2 : ScanResult {
		/// <summary>
		/// OptionSet2 keeps its own class cache under the Java name "TL", distinct from
		/// ScanResult's.
		/// </summary>
		internal   static   IntPtr  java_class_handle;
		internal   static   IntPtr  class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/TL", ref java_class_handle);

			}
		}

		protected override System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (OptionSet2); }
		}

		/// <summary>
		/// Activation constructor used when the runtime wraps an existing Java TL object; it
		/// creates nothing new.
		/// </summary>
		protected OptionSet2 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached ID of the Java constructor taking java.util.List, resolved only when an exact
		/// OptionSet2 is built.
		/// </summary>
		static IntPtr id_ctor_Ljava_util_List_;
		/// <summary>
		/// Passes IntPtr.Zero to the base so no Java object exists yet; the body then creates one
		/// from p0.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe OptionSet2 (global::System.Collections.Generic.IList<string> p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object was already bound while the base constructor
			// ran, so creating another would give this wrapper a second peer.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed list into a java.util.List local reference, passed as the only
			// constructor argument.
			IntPtr native_p0 = JavaList<string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// A managed subclass is created through its own registered Java type with the same
				// signature, so the Java object has the subclass type and its overrides are
				// reached. FinishCreateInstance then runs the constructor.
				if (GetType () != typeof (OptionSet2)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Ljava/util/List;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Ljava/util/List;)V", __args);
					return;
				}

				// Only an exact OptionSet2 reaches this path, which builds the object directly
				// from class_ref and the cached <init> ID.
				if (id_ctor_Ljava_util_List_ == IntPtr.Zero)
					id_ctor_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/util/List;)V");
				// StartCreateInstance allocates the Java object and SetHandle binds it before
				// FinishCreateInstance runs the constructor, so the wrapper already owns the
				// handle when constructor code runs.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_util_List_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_util_List_, __args);
			} finally {
				// Releases the list's local reference on every path, including after the early
				// return for subclasses.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p0 reachable until the JNI calls above finish, so the managed list is not
				// collected while its Java form is still in use.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached method ID for the Java instance method registered as "if" with signature (IZ)V.
		/// </summary>
		static IntPtr id_if_IZ;
		[global::Android.Runtime.Register ("if", "(IZ)V", "")]
		public sealed override unsafe void Apply (int p0, bool p1)
		{
			if (id_if_IZ == IntPtr.Zero)
				id_if_IZ = JNIEnv.GetMethodID (class_ref, "if", "(IZ)V");
			// Two JValues hold p0 as a Java int and p1 as a Java boolean, in the order the (IZ)V
			// descriptor requires; swapping them would break the call.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_if_IZ, __args);
		}
	}
}
