/*
 * Wraps one Java configuration object as a managed peer. The Java class's instance fields appear
 * as properties, read and written through JNI field accessors. Its Java methods appear as C#
 * methods that return a Config, so calls can be strung together. Most JNI IDs are looked up on
 * first use against class_ref and cached in static fields, so later calls on any instance skip the
 * lookup. Each virtual method has two paths: a managed-to-Java call that chooses virtual or
 * non-virtual dispatch by comparing the runtime type with ThresholdType, and a Java-to-managed
 * callback (a GetXHandler delegate plus an n_X method) through which Java reaches overrides in
 * managed subclasses.
 */
using System;
using Android.Runtime;
using Java.Util.Concurrent;
using System.Collections.Generic;
using Com.Solvinia.TrustDefender.Internal;

namespace Shared.Droid.Bindings.SolviNia
{
	/// <summary>
	/// Binds the Java class com/solvinia/TrustDefender/Config, whose setters return a Config so
	/// calls can be chained. DoNotGenerateAcw is set because the Java class already exists in the
	/// library; no Java wrapper type is generated for Config itself.
	/// </summary>
	[Register ("com/solvinia/TrustDefender/Config", DoNotGenerateAcw=true)]
	public class Config : OptionSet
	{
		/// <summary>
		/// Caches the JNI field ID shared by the getter and setter of Catch. IntPtr.Zero means it
		/// has not been looked up yet. A field ID stays valid while the class stays loaded, so one
		/// lookup serves every instance and every later access.
		/// </summary>
		static IntPtr catch_jfieldId;

		/// <summary>
		/// Maps the property to the Java instance field named "catch". The descriptor "I" used in
		/// the lookups below is a Java int, which matches the C# int and the GetIntField accessor.
		/// </summary>
		[Register ("catch")]
		public int Catch {
			// Looks the field ID up on first use, then reads the int straight from the Java object
			// behind this peer. Nothing is cached on the managed side, so each read sees the
			// current Java value.
			get {
				if (catch_jfieldId == IntPtr.Zero)
					catch_jfieldId = JNIEnv.GetFieldID (class_ref, "catch", "I");
				// The read goes through this instance's JNI handle, so it reflects any value that
				// Java code wrote into the field.
				return JNIEnv.GetIntField (((Java.Lang.Object) this).Handle, catch_jfieldId);
			}
			// Writes the int directly into the Java field. Java code reading the field afterwards
			// sees the new value at once, because there is no managed copy.
			set {
				if (catch_jfieldId == IntPtr.Zero)
					catch_jfieldId = JNIEnv.GetFieldID (class_ref, "catch", "I");
				JNIEnv.SetField (((Java.Lang.Object) this).Handle, catch_jfieldId, value);
			}
		}

		/// <summary>
		/// Holds the cached field ID for Const, filled on first access by either accessor.
		/// </summary>
		static IntPtr const_jfieldId;

		/// <summary>
		/// Descriptor "J" is a Java long, so this property is a 64-bit C# long and is read with
		/// GetLongField.
		/// </summary>
		[Register ("const")]
		public long Const {
			// Resolves the ID lazily and then reads the 64-bit value from the Java object. The ID
			// and the accessor must agree with the "J" descriptor, or the lookup against the Java
			// class fails.
			get {
				if (const_jfieldId == IntPtr.Zero)
					const_jfieldId = JNIEnv.GetFieldID (class_ref, "const", "J");
				return JNIEnv.GetLongField (((Java.Lang.Object) this).Handle, const_jfieldId);
			}
			// Passes the long value to SetField. The overload is chosen by the C# type, which must
			// stay long to match the "J" descriptor.
			set {
				if (const_jfieldId == IntPtr.Zero)
					const_jfieldId = JNIEnv.GetFieldID (class_ref, "const", "J");
				JNIEnv.SetField (((Java.Lang.Object) this).Handle, const_jfieldId, value);
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java field named "double".
		/// </summary>
		static IntPtr double_jfieldId;

		/// <summary>
		/// The C# type follows the JNI descriptor "Z" (Java boolean) used in the lookup, not the
		/// property's name. A change to the property type needs a matching change to the descriptor
		/// and accessor.
		/// </summary>
		[Register ("double")]
		public bool Double {
			get {
				if (double_jfieldId == IntPtr.Zero)
					double_jfieldId = JNIEnv.GetFieldID (class_ref, "double", "Z");
				// GetBooleanField returns the Java boolean as a C# bool.
				return JNIEnv.GetBooleanField (((Java.Lang.Object) this).Handle, double_jfieldId);
			}
			set {
				if (double_jfieldId == IntPtr.Zero)
					double_jfieldId = JNIEnv.GetFieldID (class_ref, "double", "Z");
				JNIEnv.SetField (((Java.Lang.Object) this).Handle, double_jfieldId, value);
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java field named "final". Like Const, it uses the "J"
		/// long descriptor.
		/// </summary>
		static IntPtr final_jfieldId;

		[Register ("final")]
		public long Final {
			// Reads the Java long field named "final" after a lazy ID lookup.
			get {
				if (final_jfieldId == IntPtr.Zero)
					final_jfieldId = JNIEnv.GetFieldID (class_ref, "final", "J");
				return JNIEnv.GetLongField (((Java.Lang.Object) this).Handle, final_jfieldId);
			}
			set {
				if (final_jfieldId == IntPtr.Zero)
					final_jfieldId = JNIEnv.GetFieldID (class_ref, "final", "J");
				JNIEnv.SetField (((Java.Lang.Object) this).Handle, final_jfieldId, value);
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java field named "float". Its descriptor "Z" makes it
		/// a bool, as with Double.
		/// </summary>
		static IntPtr float_jfieldId;

		[Register ("float")]
		public bool Float {
			// Reads a Java boolean through GetBooleanField, with the same lazy lookup as the other
			// fields.
			get {
				if (float_jfieldId == IntPtr.Zero)
					float_jfieldId = JNIEnv.GetFieldID (class_ref, "float", "Z");
				return JNIEnv.GetBooleanField (((Java.Lang.Object) this).Handle, float_jfieldId);
			}
			set {
				if (float_jfieldId == IntPtr.Zero)
					float_jfieldId = JNIEnv.GetFieldID (class_ref, "float", "Z");
				JNIEnv.SetField (((Java.Lang.Object) this).Handle, float_jfieldId, value);
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java String field named "short".
		/// </summary>
		static IntPtr short_jfieldId;

		[Register ("short")]
		public string Short {
			// Reading an object field yields a JNI local reference, which has to be released. The
			// getter turns it into a .NET string in the same step.
			get {
				if (short_jfieldId == IntPtr.Zero)
					short_jfieldId = JNIEnv.GetFieldID (class_ref, "short", "Ljava/lang/String;");
				// GetObjectField returns a new local reference to the Java String held in the
				// field.
				IntPtr __ret = JNIEnv.GetObjectField (((Java.Lang.Object) this).Handle, short_jfieldId);
				// TransferLocalRef hands that local reference to GetString. GetString copies the
				// characters into a .NET string and deletes the reference, so repeated reads do
				// not pile up local references in the current JNI frame.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Setting a string field needs a Java String object. The setter creates a temporary
			// one and frees its local reference afterwards.
			set {
				if (short_jfieldId == IntPtr.Zero)
					short_jfieldId = JNIEnv.GetFieldID (class_ref, "short", "Ljava/lang/String;");
				// NewString creates a Java String and returns a local reference to it. That
				// reference belongs to this method until the finally block.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Once SetField returns, the Java field holds its own reference to the String,
					// so the temporary local reference is no longer needed.
					JNIEnv.SetField (((Java.Lang.Object) this).Handle, short_jfieldId, native_value);
				} finally {
					// Runs even when SetField throws, so the local reference is always released.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java field named "static", declared as java.util.List.
		/// </summary>
		static IntPtr static_jfieldId;

		[Register ("static")]
		public System.Collections.IList Static {
			// Returns the Java list wrapped as a non-generic IList. Elements are not converted to
			// .NET types here.
			get {
				if (static_jfieldId == IntPtr.Zero)
					static_jfieldId = JNIEnv.GetFieldID (class_ref, "static", "Ljava/util/List;");
				IntPtr __ret = JNIEnv.GetObjectField (((Java.Lang.Object) this).Handle, static_jfieldId);
				// JavaList.FromJniHandle wraps the returned list and takes ownership of the local
				// reference through TransferLocalRef.
				return JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (static_jfieldId == IntPtr.Zero)
					static_jfieldId = JNIEnv.GetFieldID (class_ref, "static", "Ljava/util/List;");
				// JavaList.ToLocalJniHandle produces a local reference to a Java list for the
				// given value. The finally block below deletes it after the field has been set.
				IntPtr native_value = JavaList.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (((Java.Lang.Object) this).Handle, static_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java field named "super", declared as
		/// android.content.Context.
		/// </summary>
		static IntPtr super_jfieldId;

		[Register ("super")]
		public global::Android.Content.Context Super {
			// Returns the managed wrapper for the Context stored in the Java field.
			get {
				if (super_jfieldId == IntPtr.Zero)
					super_jfieldId = JNIEnv.GetFieldID (class_ref, "super", "Landroid/content/Context;");
				IntPtr __ret = JNIEnv.GetObjectField (((Java.Lang.Object) this).Handle, super_jfieldId);
				// GetObject returns the managed wrapper for the Java Context, reusing a registered
				// peer for that object when one exists. It also takes over the local reference
				// from GetObjectField.
				return Java.Lang.Object.GetObject<global::Android.Content.Context> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Stores a Context in the Java field through a temporary local reference, the same
			// scheme as the string fields.
			set {
				if (super_jfieldId == IntPtr.Zero)
					super_jfieldId = JNIEnv.GetFieldID (class_ref, "super", "Landroid/content/Context;");
				// ToLocalJniHandle creates a fresh local reference to the Context's Java object.
				// This keeps the reference owned by the wrapper untouched when the finally block
				// deletes the temporary one.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (((Java.Lang.Object) this).Handle, super_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java String field named "throw".
		/// </summary>
		static IntPtr throw_jfieldId;

		[Register ("throw")]
		public string Throw {
			// Uses the same local-reference handling as Short: read the object field, then convert
			// and release in one call.
			get {
				if (throw_jfieldId == IntPtr.Zero)
					throw_jfieldId = JNIEnv.GetFieldID (class_ref, "throw", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (((Java.Lang.Object) this).Handle, throw_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (throw_jfieldId == IntPtr.Zero)
					throw_jfieldId = JNIEnv.GetFieldID (class_ref, "throw", "Ljava/lang/String;");
				// Creates a temporary Java String for the new value. It is deleted in the finally
				// block once the field holds it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (((Java.Lang.Object) this).Handle, throw_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java int field named "try".
		/// </summary>
		static IntPtr try_jfieldId;

		[Register ("try")]
		public int Try {
			// Reads the int with GetIntField after the lazy ID lookup, like Catch.
			get {
				if (try_jfieldId == IntPtr.Zero)
					try_jfieldId = JNIEnv.GetFieldID (class_ref, "try", "I");
				return JNIEnv.GetIntField (((Java.Lang.Object) this).Handle, try_jfieldId);
			}
			set {
				if (try_jfieldId == IntPtr.Zero)
					try_jfieldId = JNIEnv.GetFieldID (class_ref, "try", "I");
				JNIEnv.SetField (((Java.Lang.Object) this).Handle, try_jfieldId, value);
			}
		}

		/// <summary>
		/// Holds the cached field ID for the Java String field named "while".
		/// </summary>
		static IntPtr while_jfieldId;

		[Register ("while")]
		public string While {
			// Reads the String field and converts it, releasing the local reference in the same
			// step.
			get {
				if (while_jfieldId == IntPtr.Zero)
					while_jfieldId = JNIEnv.GetFieldID (class_ref, "while", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (((Java.Lang.Object) this).Handle, while_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (while_jfieldId == IntPtr.Zero)
					while_jfieldId = JNIEnv.GetFieldID (class_ref, "while", "Ljava/lang/String;");
				// Creates a temporary Java String, which is released after SetField whether or not
				// the call succeeds.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (((Java.Lang.Object) this).Handle, while_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Receives the class reference that FindClass stores through the ref parameter on first
		/// access. Later reads of class_ref return this cached value instead of searching again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field ID, method ID and non-virtual call in this class resolves against this class
		/// reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The class is located by its JNI name with slashes. A mismatch with the real Java
				// class name would make every lookup in this file fail.
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/Config", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose method bodies the non-virtual branches call. This is how a
		/// managed subclass reaches Config's own Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Every virtual method compares the runtime type against this value. An exact match means
		/// no managed subclass is involved, so ordinary virtual dispatch is used.
		/// </summary>
		protected override Type ThresholdType {
			get { return typeof (Config); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists, for example
		/// when GetObject&lt;Config&gt; needs a new peer for a returned handle. The transfer value
		/// says whether to take over the given reference.
		/// </summary>
		protected Config (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the method ID of the Java no-argument constructor "&lt;init&gt;" with signature
		/// "()V". Only the exact-Config path uses it.
		/// </summary>
		static IntPtr id_ctor;

		/// <summary>
		/// Starts with a null handle and no ownership, then decides below how to create the Java
		/// object.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public Config () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and this managed peer is
			// being attached to it. Returning here avoids creating a second Java object.
			if (((Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object of its own wrapper class, so that Java code
			// calling an overridden method reaches the subclass. The instance is therefore created
			// from the runtime type instead of from class_ref.
			if (((object) this).GetType () != typeof (Config)) {
				// SetHandle takes over the local reference from StartCreateInstance, as
				// TransferLocalRef says, and binds it to this peer.
				SetHandle (
						JNIEnv.StartCreateInstance (((object) this).GetType (), "()V", Array.Empty<JValue> ()),
						JniHandleOwnership.TransferLocalRef);
				// Construction is split into two steps: StartCreateInstance allocates the object,
				// and FinishCreateInstance runs the "()V" constructor. This peer therefore already
				// owns the handle while the Java constructor runs.
				JNIEnv.FinishCreateInstance (((Java.Lang.Object) this).Handle, "()V", Array.Empty<JValue> ());
				// Returns so the exact-Config path below does not run for subclasses.
				return;
			}

			// The exact-Config path looks up the constructor ID once and reuses it for every later
			// instance.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor, Array.Empty<JValue> ()),
					JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the handle that SetHandle just stored.
			JNIEnv.FinishCreateInstance (((Java.Lang.Object) this).Handle, class_ref, id_ctor, Array.Empty<JValue> ());
		}

		/// <summary>
		/// Caches the delegate that Java calls into. Keeping it in a static field creates it once
		/// and keeps it reachable for as long as native code may invoke it.
		/// </summary>
		static Delegate cb_disableInitPackageScanTimeLimit;
		/// <summary>
		/// The Register attribute below names this method. The runtime calls it when it binds
		/// native methods for a managed subclass's Java class, and gets a delegate wrapping
		/// n_DisableInitPackageScanTimeLimit.
		/// </summary>
		static Delegate GetDisableInitPackageScanTimeLimitHandler ()
		{
			if (cb_disableInitPackageScanTimeLimit == null)
				cb_disableInitPackageScanTimeLimit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_DisableInitPackageScanTimeLimit);
			return cb_disableInitPackageScanTimeLimit;
		}

		/// <summary>
		/// Entry point when Java calls the method on an object whose class is a managed subclass.
		/// It finds the managed peer without taking the caller's reference (DoNotTransfer), then
		/// calls the virtual method so any override runs.
		/// </summary>
		static IntPtr n_DisableInitPackageScanTimeLimit (IntPtr jnienv, IntPtr native__this)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the returned Config into a new local reference. That
			// reference becomes the Java method's return value, owned by the JNI caller.
			return JNIEnv.ToLocalJniHandle (__this.DisableInitPackageScanTimeLimit ());
		}

		/// <summary>
		/// Caches the virtual-dispatch method ID for disableInitPackageScanTimeLimit.
		/// </summary>
		static IntPtr id_disableInitPackageScanTimeLimit;
		/// <summary>
		/// Lists the Java name, the JNI signature (no arguments, returns Config) and the handler
		/// getter the runtime uses for overrides.
		/// </summary>
		[Register ("disableInitPackageScanTimeLimit", "()Lcom/solvinia/TrustDefender/Config;", "GetDisableInitPackageScanTimeLimitHandler")]
		public virtual Config DisableInitPackageScanTimeLimit ()
		{
			if (id_disableInitPackageScanTimeLimit == IntPtr.Zero)
				id_disableInitPackageScanTimeLimit = JNIEnv.GetMethodID (class_ref, "disableInitPackageScanTimeLimit", "()Lcom/solvinia/TrustDefender/Config;");
			// Worked case: for a plain Config, GetType() equals typeof(Config), so a normal
			// virtual call is made. For a subclass that overrides this method, a virtual call
			// would land in the subclass's Java wrapper and come back through n_ into the
			// override. An override that called base would then loop. The non-virtual call on
			// ThresholdClass runs Config's Java body instead, and that branch looks up its method
			// ID on every call.
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_disableInitPackageScanTimeLimit),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "disableInitPackageScanTimeLimit", "()Lcom/solvinia/TrustDefender/Config;")),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for disableOption, whose Java parameter is a long.
		/// </summary>
		static Delegate cb_disableOption_J;
		static Delegate GetDisableOption_JHandler ()
		{
			// The Func shape must mirror the JNI signature: environment, receiver, the long
			// argument and a returned object reference.
			if (cb_disableOption_J == null)
				cb_disableOption_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_DisableOption_J);
			return cb_disableOption_J;
		}

		/// <summary>
		/// Receives the long argument as a plain value, since primitives need no reference
		/// conversion, and passes it to the virtual method.
		/// </summary>
		static IntPtr n_DisableOption_J (IntPtr jnienv, IntPtr native__this, long disableOption)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DisableOption (disableOption));
		}

		/// <summary>
		/// Caches the method ID for disableOption with signature
		/// "(J)Lcom/solvinia/TrustDefender/Config;".
		/// </summary>
		static IntPtr id_disableOption_J;
		[Register ("disableOption", "(J)Lcom/solvinia/TrustDefender/Config;", "GetDisableOption_JHandler")]
		public virtual unsafe Config DisableOption (long disableOption)
		{
			if (id_disableOption_J == IntPtr.Zero)
				id_disableOption_J = JNIEnv.GetMethodID (class_ref, "disableOption", "(J)Lcom/solvinia/TrustDefender/Config;");
			// Builds the one-element argument array on the stack. It only has to live for the
			// synchronous JNI call below, so no heap allocation or pinning is needed.
			JValue *__args = stackalloc JValue [1];
			// JValue(long) stores a Java long, which matches the "J" in the signature.
			__args [0] = new JValue (disableOption);
			// Chooses virtual or non-virtual dispatch exactly as DisableInitPackageScanTimeLimit
			// does, passing the same argument array in both branches.
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_disableOption_J,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "disableOption", "(J)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for disablePackageScanTimeLimit, which takes no arguments.
		/// </summary>
		static Delegate cb_disablePackageScanTimeLimit;
		static Delegate GetDisablePackageScanTimeLimitHandler ()
		{
			if (cb_disablePackageScanTimeLimit == null)
				cb_disablePackageScanTimeLimit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_DisablePackageScanTimeLimit);
			return cb_disablePackageScanTimeLimit;
		}

		/// <summary>
		/// Java-to-managed entry: resolves the peer, calls the possibly overridden method and
		/// returns a new local reference to the result.
		/// </summary>
		static IntPtr n_DisablePackageScanTimeLimit (IntPtr jnienv, IntPtr native__this)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DisablePackageScanTimeLimit ());
		}

		static IntPtr id_disablePackageScanTimeLimit;
		[Register ("disablePackageScanTimeLimit", "()Lcom/solvinia/TrustDefender/Config;", "GetDisablePackageScanTimeLimitHandler")]
		public virtual Config DisablePackageScanTimeLimit ()
		{
			// Resolves the virtual-dispatch method ID once, then chooses the dispatch path by
			// runtime type.
			if (id_disablePackageScanTimeLimit == IntPtr.Zero)
				id_disablePackageScanTimeLimit = JNIEnv.GetMethodID (class_ref, "disablePackageScanTimeLimit", "()Lcom/solvinia/TrustDefender/Config;");
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_disablePackageScanTimeLimit),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "disablePackageScanTimeLimit", "()Lcom/solvinia/TrustDefender/Config;")),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for enableOption, which takes a long.
		/// </summary>
		static Delegate cb_enableOption_J;
		static Delegate GetEnableOption_JHandler ()
		{
			if (cb_enableOption_J == null)
				cb_enableOption_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_EnableOption_J);
			return cb_enableOption_J;
		}

		/// <summary>
		/// Passes the Java long argument unchanged to the virtual EnableOption, so a managed
		/// override sees the same value Java sent.
		/// </summary>
		static IntPtr n_EnableOption_J (IntPtr jnienv, IntPtr native__this, long enableOption)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EnableOption (enableOption));
		}

		static IntPtr id_enableOption_J;
		[Register ("enableOption", "(J)Lcom/solvinia/TrustDefender/Config;", "GetEnableOption_JHandler")]
		public virtual unsafe Config EnableOption (long enableOption)
		{
			// Caches the method ID for the "(J)" overload of enableOption on first use.
			if (id_enableOption_J == IntPtr.Zero)
				id_enableOption_J = JNIEnv.GetMethodID (class_ref, "enableOption", "(J)Lcom/solvinia/TrustDefender/Config;");
			// Uses a single stack-allocated JValue holding the long.
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (enableOption);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_enableOption_J,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "enableOption", "(J)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the method ID for the Java method named "for", which takes no arguments and
		/// returns a long ("()J").
		/// </summary>
		static IntPtr id_for;
		/// <summary>
		/// The empty handler string registers no callback, and the C# method is not virtual. Java
		/// calls to this method therefore never reach managed code.
		/// </summary>
		[Register ("for", "()J", "")]
		public long For ()
		{
			if (id_for == IntPtr.Zero)
				id_for = JNIEnv.GetMethodID (class_ref, "for", "()J");
			// Always makes a plain virtual JNI call. Because the method cannot be overridden in
			// C#, it has no ThresholdType check and no non-virtual branch.
			return JNIEnv.CallLongMethod (((Java.Lang.Object) this).Handle, id_for);
		}

		/// <summary>
		/// Caches the callback delegate for setApiKey, whose single argument is a Java String.
		/// </summary>
		static Delegate cb_setApiKey_Ljava_lang_String_;
		static Delegate GetSetApiKey_Ljava_lang_String_Handler ()
		{
			if (cb_setApiKey_Ljava_lang_String_ == null)
				cb_setApiKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetApiKey_Ljava_lang_String_);
			return cb_setApiKey_Ljava_lang_String_;
		}

		/// <summary>
		/// The Java String arrives as a reference owned by the JNI caller.
		/// </summary>
		static IntPtr n_SetApiKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_apiKey)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the text into a .NET string and leaves the
			// caller's reference alone, because deleting it here would free a reference this
			// method does not own.
			string apiKey = JNIEnv.GetString (native_apiKey, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so an override sees the key as a .NET string. The Config
			// result goes back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetApiKey (apiKey));
			return __ret;
		}

		/// <summary>
		/// Caches the method ID for setApiKey with signature
		/// "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;".
		/// </summary>
		static IntPtr id_setApiKey_Ljava_lang_String_;
		[Register ("setApiKey", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;", "GetSetApiKey_Ljava_lang_String_Handler")]
		public virtual unsafe Config SetApiKey (string apiKey)
		{
			if (id_setApiKey_Ljava_lang_String_ == IntPtr.Zero)
				id_setApiKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setApiKey", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;");
			// Creates the Java String before the try block. The finally block then always has a
			// reference to delete, whichever dispatch branch runs or throws.
			IntPtr native_apiKey = JNIEnv.NewString (apiKey);
			try {
				// The JValue holds the raw local reference from NewString, which stays valid until
				// the finally block deletes it.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_apiKey);
				Config __ret;
				if (((object) this).GetType () == ThresholdType)
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
								id_setApiKey_Ljava_lang_String_,
								__args),
								JniHandleOwnership.TransferLocalRef);
				else
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
								ThresholdClass,
								JNIEnv.GetMethodID(ThresholdClass, "setApiKey", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;"),
								__args),
								JniHandleOwnership.TransferLocalRef);
				// Returning from inside the try still runs the finally block, so the argument
				// reference is freed after the Java call has finished with it.
				return __ret;
			} finally {
				// Deletes the temporary local reference to the Java String. The returned Config
				// wrapper does not depend on it.
				JNIEnv.DeleteLocalRef(native_apiKey);
			}
		}

		/// <summary>
		/// Caches the callback delegate for the String overload of setCertificateHashes. The field
		/// name carries the signature so it stays separate from the List overload.
		/// </summary>
		static Delegate cb_setCertificateHashes_Ljava_lang_String_;
		static Delegate GetSetCertificateHashes_Ljava_lang_String_Handler ()
		{
			if (cb_setCertificateHashes_Ljava_lang_String_ == null)
				cb_setCertificateHashes_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCertificateHashes_Ljava_lang_String_);
			return cb_setCertificateHashes_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for the single-string overload. It converts the Java String to
		/// .NET and calls the matching C# overload.
		/// </summary>
		static IntPtr n_SetCertificateHashes_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_certificateHash)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string certificateHash = JNIEnv.GetString (native_certificateHash, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetCertificateHashes (certificateHash));
			return __ret;
		}

		/// <summary>
		/// The signature in this ID lookup is what picks the Java overload that takes one String.
		/// The List overload below has its own cached ID.
		/// </summary>
		static IntPtr id_setCertificateHashes_Ljava_lang_String_;
		[Register ("setCertificateHashes", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;", "GetSetCertificateHashes_Ljava_lang_String_Handler")]
		public virtual unsafe Config SetCertificateHashes (string certificateHash)
		{
			if (id_setCertificateHashes_Ljava_lang_String_ == IntPtr.Zero)
				id_setCertificateHashes_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCertificateHashes", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;");
			// Creates a Java String for the hash. It is released in the finally block after the
			// call.
			IntPtr native_certificateHash = JNIEnv.NewString (certificateHash);
			try {
				// Places the String reference in a one-element stack array for the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_certificateHash);
				Config __ret;
				if (((object) this).GetType () == ThresholdType)
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
								id_setCertificateHashes_Ljava_lang_String_,
								__args),
								JniHandleOwnership.TransferLocalRef);
				else
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
								ThresholdClass,
								JNIEnv.GetMethodID(ThresholdClass, "setCertificateHashes", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;"),
								__args),
								JniHandleOwnership.TransferLocalRef);
				// Returns the wrapped Config. The finally block runs before the value reaches the
				// caller.
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef(native_certificateHash);
			}
		}

		/// <summary>
		/// Caches the callback delegate for the java.util.List overload of setCertificateHashes.
		/// </summary>
		static Delegate cb_setCertificateHashes_Ljava_util_List_;
		static Delegate GetSetCertificateHashes_Ljava_util_List_Handler ()
		{
			if (cb_setCertificateHashes_Ljava_util_List_ == null)
				cb_setCertificateHashes_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCertificateHashes_Ljava_util_List_);
			return cb_setCertificateHashes_Ljava_util_List_;
		}

		static IntPtr n_SetCertificateHashes_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_certificateHashes)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaList<string>.FromJniHandle wraps the incoming Java list as IList<string>.
			// DoNotTransfer leaves the caller's reference alone, because the JNI caller still owns
			// it.
			IList<string> certificateHashes = JavaList<string>.FromJniHandle (native_certificateHashes, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetCertificateHashes (certificateHashes));
			return __ret;
		}

		/// <summary>
		/// Caches the method ID for the "(Ljava/util/List;)" overload.
		/// </summary>
		static IntPtr id_setCertificateHashes_Ljava_util_List_;
		[Register ("setCertificateHashes", "(Ljava/util/List;)Lcom/solvinia/TrustDefender/Config;", "GetSetCertificateHashes_Ljava_util_List_Handler")]
		public virtual unsafe Config SetCertificateHashes(IList<string> certificateHashes)
		{
			if (id_setCertificateHashes_Ljava_util_List_ == IntPtr.Zero)
				id_setCertificateHashes_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setCertificateHashes", "(Ljava/util/List;)Lcom/solvinia/TrustDefender/Config;");
			// Produces a local reference to a Java list for the given IList<string>. It is deleted
			// in the finally block below.
			IntPtr native_certificateHashes = JavaList<string>.ToLocalJniHandle (certificateHashes);
			// The result is declared outside the try so it can still be returned after the finally
			// block has freed the argument reference.
			Config __ret;
			try {
				JValue *__args = stackalloc JValue [1];
				__args [0] = new JValue (native_certificateHashes);
				if (((object) this).GetType () == ThresholdType)
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
								id_setCertificateHashes_Ljava_util_List_,
								__args),
								JniHandleOwnership.TransferLocalRef);
				else
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
								ThresholdClass,
								JNIEnv.GetMethodID(ThresholdClass, "setCertificateHashes", "(Ljava/util/List;)Lcom/solvinia/TrustDefender/Config;"),
								__args),
								JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the list reference whether the call returned normally or threw.
				JNIEnv.DeleteLocalRef (native_certificateHashes);
			}
			Config result = __ret;
			// Keeps the managed list reachable until after the Java call has returned. It cannot
			// then be collected while Java still uses what was built from it.
			GC.KeepAlive (certificateHashes);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setContext, whose argument is an
		/// android.content.Context.
		/// </summary>
		static Delegate cb_setContext_Landroid_content_Context_;
		static Delegate GetSetContext_Landroid_content_Context_Handler ()
		{
			if (cb_setContext_Landroid_content_Context_ == null)
				cb_setContext_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetContext_Landroid_content_Context_);
			return cb_setContext_Landroid_content_Context_;
		}

		static IntPtr n_SetContext_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Finds or creates the managed wrapper for the Context passed from Java. DoNotTransfer
			// leaves the caller's reference in place.
			global::Android.Content.Context context = Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetContext (context));
			return __ret;
		}

		/// <summary>
		/// Caches the method ID for setContext.
		/// </summary>
		static IntPtr id_setContext_Landroid_content_Context_;
		[Register ("setContext", "(Landroid/content/Context;)Lcom/solvinia/TrustDefender/Config;", "GetSetContext_Landroid_content_Context_Handler")]
		public virtual unsafe Config SetContext (global::Android.Content.Context context)
		{
			if (id_setContext_Landroid_content_Context_ == IntPtr.Zero)
				id_setContext_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "setContext", "(Landroid/content/Context;)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			// JValue(context) takes the handle owned by the Context wrapper directly, so no
			// temporary local reference is made and nothing needs deleting afterwards.
			__args [0] = new JValue (context);
			// The result is held in a variable so that GC.KeepAlive can run after the Java call
			// and before the return.
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setContext_Landroid_content_Context_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setContext", "(Landroid/content/Context;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Because the wrapper's own handle was passed, the wrapper must stay reachable until
			// the Java call returns. Otherwise a collection during the call could release the
			// handle Java is using.
			GC.KeepAlive (context);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setDisableAppHashing, which takes one boolean.
		/// </summary>
		static Delegate cb_setDisableAppHashing_Z;
		static Delegate GetSetDisableAppHashing_ZHandler ()
		{
			if (cb_setDisableAppHashing_Z == null)
				cb_setDisableAppHashing_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDisableAppHashing_Z);
			return cb_setDisableAppHashing_Z;
		}

		/// <summary>
		/// The boolean parameter arrives as a C# bool and is passed through unchanged to the
		/// virtual method.
		/// </summary>
		static IntPtr n_SetDisableAppHashing_Z (IntPtr jnienv, IntPtr native__this, bool disableAppScan)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDisableAppHashing (disableAppScan));
		}

		/// <summary>
		/// Caches the method ID for setDisableAppHashing, signature "(Z)…Config".
		/// </summary>
		static IntPtr id_setDisableAppHashing_Z;
		[Register ("setDisableAppHashing", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetDisableAppHashing_ZHandler")]
		public virtual unsafe Config SetDisableAppHashing (bool disableAppScan)
		{
			if (id_setDisableAppHashing_Z == IntPtr.Zero)
				id_setDisableAppHashing_Z = JNIEnv.GetMethodID (class_ref, "setDisableAppHashing", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			// JValue(bool) stores a Java boolean to match the "Z" in the signature.
			__args [0] = new JValue (disableAppScan);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setDisableAppHashing_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setDisableAppHashing", "(Z)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setDisableInitPackageScan, which takes one boolean.
		/// </summary>
		static Delegate cb_setDisableInitPackageScan_Z;
		static Delegate GetSetDisableInitPackageScan_ZHandler ()
		{
			if (cb_setDisableInitPackageScan_Z == null)
				cb_setDisableInitPackageScan_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDisableInitPackageScan_Z);
			return cb_setDisableInitPackageScan_Z;
		}

		/// <summary>
		/// Java-to-managed entry: finds the peer, calls the possibly overridden setter and returns
		/// the result as a new local reference.
		/// </summary>
		static IntPtr n_SetDisableInitPackageScan_Z (IntPtr jnienv, IntPtr native__this, bool disableInitPackageScan)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDisableInitPackageScan (disableInitPackageScan));
		}

		static IntPtr id_setDisableInitPackageScan_Z;
		[Register ("setDisableInitPackageScan", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetDisableInitPackageScan_ZHandler")]
		public virtual unsafe Config SetDisableInitPackageScan (bool disableInitPackageScan)
		{
			// Looks up the "(Z)" method ID on first use. The stack-allocated argument below only
			// has to last for the call.
			if (id_setDisableInitPackageScan_Z == IntPtr.Zero)
				id_setDisableInitPackageScan_Z = JNIEnv.GetMethodID (class_ref, "setDisableInitPackageScan", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (disableInitPackageScan);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setDisableInitPackageScan_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setDisableInitPackageScan", "(Z)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setDisableLocSerOnBatteryLow, which takes one boolean.
		/// </summary>
		static Delegate cb_setDisableLocSerOnBatteryLow_Z;
		static Delegate GetSetDisableLocSerOnBatteryLow_ZHandler ()
		{
			if (cb_setDisableLocSerOnBatteryLow_Z == null)
				cb_setDisableLocSerOnBatteryLow_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDisableLocSerOnBatteryLow_Z);
			return cb_setDisableLocSerOnBatteryLow_Z;
		}

		/// <summary>
		/// Passes the boolean straight to the virtual method. No references need converting apart
		/// from the receiver and the result.
		/// </summary>
		static IntPtr n_SetDisableLocSerOnBatteryLow_Z (IntPtr jnienv, IntPtr native__this, bool m_disableLocSerOnBatteryLow)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDisableLocSerOnBatteryLow (m_disableLocSerOnBatteryLow));
		}

		static IntPtr id_setDisableLocSerOnBatteryLow_Z;
		[Register ("setDisableLocSerOnBatteryLow", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetDisableLocSerOnBatteryLow_ZHandler")]
		public virtual unsafe Config SetDisableLocSerOnBatteryLow (bool m_disableLocSerOnBatteryLow)
		{
			// Resolves the method ID lazily, then dispatches by runtime type like every other
			// virtual method here.
			if (id_setDisableLocSerOnBatteryLow_Z == IntPtr.Zero)
				id_setDisableLocSerOnBatteryLow_Z = JNIEnv.GetMethodID (class_ref, "setDisableLocSerOnBatteryLow", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (m_disableLocSerOnBatteryLow);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setDisableLocSerOnBatteryLow_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setDisableLocSerOnBatteryLow", "(Z)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setDisableProfilePackageScan, which takes one boolean.
		/// </summary>
		static Delegate cb_setDisableProfilePackageScan_Z;
		static Delegate GetSetDisableProfilePackageScan_ZHandler ()
		{
			if (cb_setDisableProfilePackageScan_Z == null)
				cb_setDisableProfilePackageScan_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDisableProfilePackageScan_Z);
			return cb_setDisableProfilePackageScan_Z;
		}

		/// <summary>
		/// Java-to-managed entry for setDisableProfilePackageScan.
		/// </summary>
		static IntPtr n_SetDisableProfilePackageScan_Z (IntPtr jnienv, IntPtr native__this, bool disablePackageScan)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDisableProfilePackageScan (disablePackageScan));
		}

		static IntPtr id_setDisableProfilePackageScan_Z;
		[Register ("setDisableProfilePackageScan", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetDisableProfilePackageScan_ZHandler")]
		public virtual unsafe Config SetDisableProfilePackageScan (bool disablePackageScan)
		{
			// Resolves the "(Z)" method ID on first use and passes the flag as a single JValue.
			if (id_setDisableProfilePackageScan_Z == IntPtr.Zero)
				id_setDisableProfilePackageScan_Z = JNIEnv.GetMethodID (class_ref, "setDisableProfilePackageScan", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (disablePackageScan);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setDisableProfilePackageScan_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setDisableProfilePackageScan", "(Z)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setDisableWebView, which takes one boolean.
		/// </summary>
		static Delegate cb_setDisableWebView_Z;
		static Delegate GetSetDisableWebView_ZHandler ()
		{
			if (cb_setDisableWebView_Z == null)
				cb_setDisableWebView_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetDisableWebView_Z);
			return cb_setDisableWebView_Z;
		}

		/// <summary>
		/// Java-to-managed entry. The override's Config result is returned to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_SetDisableWebView_Z (IntPtr jnienv, IntPtr native__this, bool disableWebView)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetDisableWebView (disableWebView));
		}

		static IntPtr id_setDisableWebView_Z;
		[Register ("setDisableWebView", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetDisableWebView_ZHandler")]
		public virtual unsafe Config SetDisableWebView (bool disableWebView)
		{
			// Resolves the method ID once, then passes the boolean in a one-element stack array.
			if (id_setDisableWebView_Z == IntPtr.Zero)
				id_setDisableWebView_Z = JNIEnv.GetMethodID (class_ref, "setDisableWebView", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (disableWebView);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setDisableWebView_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setDisableWebView", "(Z)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setFPServer, whose single argument is a Java String.
		/// </summary>
		static Delegate cb_setFPServer_Ljava_lang_String_;
		static Delegate GetSetFPServer_Ljava_lang_String_Handler ()
		{
			if (cb_setFPServer_Ljava_lang_String_ == null)
				cb_setFPServer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetFPServer_Ljava_lang_String_);
			return cb_setFPServer_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the caller-owned Java String to a .NET string without deleting it, then calls the
		/// virtual setter.
		/// </summary>
		static IntPtr n_SetFPServer_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fp_server)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string fp_server = JNIEnv.GetString (native_fp_server, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFPServer (fp_server));
			return __ret;
		}

		static IntPtr id_setFPServer_Ljava_lang_String_;
		[Register ("setFPServer", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;", "GetSetFPServer_Ljava_lang_String_Handler")]
		public virtual unsafe Config SetFPServer (string fp_server)
		{
			// Caches the "(Ljava/lang/String;)" method ID for setFPServer on first use.
			if (id_setFPServer_Ljava_lang_String_ == IntPtr.Zero)
				id_setFPServer_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setFPServer", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;");
			// Creates a Java String for the argument. The finally block always frees it, even when
			// the call throws.
			IntPtr native_fp_server = JNIEnv.NewString (fp_server);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_fp_server);
				Config __ret;
				if (((object) this).GetType () == ThresholdType)
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
								id_setFPServer_Ljava_lang_String_,
								__args),
								JniHandleOwnership.TransferLocalRef);
				else
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
								ThresholdClass,
								JNIEnv.GetMethodID(ThresholdClass, "setFPServer", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;"),
								__args),
								JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef(native_fp_server);
			}
		}

		/// <summary>
		/// Caches the callback delegate for setHighPowerUpdateTime, which takes a long amount and a
		/// TimeUnit.
		/// </summary>
		static Delegate cb_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_;
		static Delegate GetSetHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ == null)
				cb_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr, IntPtr>) n_SetHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_);
			return cb_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_;
		}

		static IntPtr n_SetHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, long highPowerUpdateTime, IntPtr native_timeUnit)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the caller's TimeUnit reference as a managed TimeUnit without taking ownership
			// of it.
			TimeUnit timeUnit = Java.Lang.Object.GetObject<TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetHighPowerUpdateTime (highPowerUpdateTime, timeUnit));
			return __ret;
		}

		static IntPtr id_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_;
		[Register ("setHighPowerUpdateTime", "(JLjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;", "GetSetHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_Handler")]
		public virtual unsafe Config SetHighPowerUpdateTime (long highPowerUpdateTime, TimeUnit timeUnit)
		{
			if (id_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
				id_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "setHighPowerUpdateTime", "(JLjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;");
			// Two arguments, so two stack slots in signature order: the long amount first, then
			// the TimeUnit.
			JValue *__args = stackalloc JValue [2];
			__args [0] = new JValue (highPowerUpdateTime);
			// The TimeUnit is passed by the handle its wrapper owns, so no local reference is
			// created here.
			__args [1] = new JValue (timeUnit);
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setHighPowerUpdateTime_JLjava_util_concurrent_TimeUnit_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setHighPowerUpdateTime", "(JLjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Keeps the TimeUnit wrapper alive until the Java call has returned, because its
			// handle was passed directly.
			GC.KeepAlive (timeUnit);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setInitPackageScanTimeLimit. Its amount is a Java int
		/// ("I"), unlike the long used by the power update times.
		/// </summary>
		static Delegate cb_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_;
		static Delegate GetSetInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ == null)
				cb_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_);
			return cb_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// Receives an int amount and a TimeUnit reference, wraps the TimeUnit without ownership
		/// and calls the virtual method.
		/// </summary>
		static IntPtr n_SetInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, int initPackageScanTimeLimit, IntPtr native_timeUnit)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			TimeUnit timeUnit = Java.Lang.Object.GetObject<TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetInitPackageScanTimeLimit (initPackageScanTimeLimit, timeUnit));
			return __ret;
		}

		static IntPtr id_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_;
		[Register ("setInitPackageScanTimeLimit", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;", "GetSetInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_Handler")]
		public virtual unsafe Config SetInitPackageScanTimeLimit (int initPackageScanTimeLimit, TimeUnit timeUnit)
		{
			// Caches the "(ILjava/util/concurrent/TimeUnit;)" method ID on first use.
			if (id_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
				id_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "setInitPackageScanTimeLimit", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [2];
			// JValue(int) stores a Java int. If this were passed as a long, it would not match the
			// "I" in the signature.
			__args [0] = new JValue (initPackageScanTimeLimit);
			__args [1] = new JValue (timeUnit);
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setInitPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setInitPackageScanTimeLimit", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Keeps the TimeUnit wrapper alive until the Java call is done, as in
			// SetHighPowerUpdateTime.
			GC.KeepAlive (timeUnit);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setLocationAccuracy, which takes one int.
		/// </summary>
		static Delegate cb_setLocationAccuracy_I;
		static Delegate GetSetLocationAccuracy_IHandler ()
		{
			if (cb_setLocationAccuracy_I == null)
				cb_setLocationAccuracy_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetLocationAccuracy_I);
			return cb_setLocationAccuracy_I;
		}

		/// <summary>
		/// Passes the int accuracy value unchanged to the virtual method.
		/// </summary>
		static IntPtr n_SetLocationAccuracy_I (IntPtr jnienv, IntPtr native__this, int accuracy)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLocationAccuracy (accuracy));
		}

		static IntPtr id_setLocationAccuracy_I;
		[Register ("setLocationAccuracy", "(I)Lcom/solvinia/TrustDefender/Config;", "GetSetLocationAccuracy_IHandler")]
		public virtual unsafe Config SetLocationAccuracy (int accuracy)
		{
			// Resolves the "(I)" method ID on first use and passes the int as a single JValue.
			if (id_setLocationAccuracy_I == IntPtr.Zero)
				id_setLocationAccuracy_I = JNIEnv.GetMethodID (class_ref, "setLocationAccuracy", "(I)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (accuracy);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setLocationAccuracy_I,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setLocationAccuracy", "(I)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
	}

		/// <summary>
		/// Caches the callback delegate for setLowPowerUpdateTime, which takes a long amount and a
		/// TimeUnit, like the high-power variant.
		/// </summary>
		static Delegate cb_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_;
		static Delegate GetSetLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ == null)
				cb_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr, IntPtr>) n_SetLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_);
			return cb_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// Wraps the incoming TimeUnit without taking the caller's reference, then calls the
		/// virtual method.
		/// </summary>
		static IntPtr n_SetLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, long lowPowerUpdateTime, IntPtr native_timeUnit)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			TimeUnit timeUnit = Java.Lang.Object.GetObject<TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetLowPowerUpdateTime (lowPowerUpdateTime, timeUnit));
			return __ret;
		}

		static IntPtr id_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_;
		[Register ("setLowPowerUpdateTime", "(JLjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;", "GetSetLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_Handler")]
		public virtual unsafe Config SetLowPowerUpdateTime (long lowPowerUpdateTime, TimeUnit timeUnit)
		{
			// Caches the "(JLjava/util/concurrent/TimeUnit;)" method ID on first use.
			if (id_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
				id_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "setLowPowerUpdateTime", "(JLjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;");
			// The long goes in slot 0 and the TimeUnit in slot 1, matching the signature order.
			JValue *__args = stackalloc JValue [2];
			__args [0] = new JValue (lowPowerUpdateTime);
			__args [1] = new JValue (timeUnit);
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setLowPowerUpdateTime_JLjava_util_concurrent_TimeUnit_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setLowPowerUpdateTime", "(JLjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Keeps the TimeUnit wrapper reachable until the call completes.
			GC.KeepAlive (timeUnit);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setOrgId, whose single argument is a Java String.
		/// </summary>
		static Delegate cb_setOrgId_Ljava_lang_String_;
		static Delegate GetSetOrgId_Ljava_lang_String_Handler ()
		{
			if (cb_setOrgId_Ljava_lang_String_ == null)
				cb_setOrgId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetOrgId_Ljava_lang_String_);
			return cb_setOrgId_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the caller-owned Java String to .NET without deleting it, then calls the
		/// virtual setter.
		/// </summary>
		static IntPtr n_SetOrgId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_m_orgId)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string m_orgId = JNIEnv.GetString (native_m_orgId, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOrgId (m_orgId));
			return __ret;
		}

		static IntPtr id_setOrgId_Ljava_lang_String_;
		[Register ("setOrgId", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;", "GetSetOrgId_Ljava_lang_String_Handler")]
		public virtual unsafe Config SetOrgId (string m_orgId)
		{
			// Caches the "(Ljava/lang/String;)" method ID for setOrgId.
			if (id_setOrgId_Ljava_lang_String_ == IntPtr.Zero)
				id_setOrgId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOrgId", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;");
			// Creates a Java String for the argument. It is released in the finally block after
			// the call.
			IntPtr native_m_orgId = JNIEnv.NewString (m_orgId);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_m_orgId);
				Config __ret;
				if (((object) this).GetType () == ThresholdType)
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
								id_setOrgId_Ljava_lang_String_,
								__args),
								JniHandleOwnership.TransferLocalRef);
				else
					__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
								ThresholdClass,
								JNIEnv.GetMethodID(ThresholdClass, "setOrgId", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/Config;"),
								__args),
								JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef(native_m_orgId);
			}
		}

		/// <summary>
		/// Caches the callback delegate for setPackageScanTimeLimit, which takes an int amount and
		/// a TimeUnit.
		/// </summary>
		static Delegate cb_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_;
		static Delegate GetSetPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ == null)
				cb_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_);
			return cb_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// Wraps the TimeUnit reference without ownership and passes both arguments to the virtual
		/// method.
		/// </summary>
		static IntPtr n_SetPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, int packageScanTimeLimit, IntPtr native_timeUnit)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			TimeUnit timeUnit = Java.Lang.Object.GetObject<TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPackageScanTimeLimit (packageScanTimeLimit, timeUnit));
			return __ret;
		}

		static IntPtr id_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_;
		[Register ("setPackageScanTimeLimit", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;", "GetSetPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_Handler")]
		public virtual unsafe Config SetPackageScanTimeLimit (int packageScanTimeLimit, TimeUnit timeUnit)
		{
			// Caches the "(ILjava/util/concurrent/TimeUnit;)" method ID on first use.
			if (id_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
				id_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "setPackageScanTimeLimit", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [2];
			__args [0] = new JValue (packageScanTimeLimit);
			__args [1] = new JValue (timeUnit);
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setPackageScanTimeLimit_ILjava_util_concurrent_TimeUnit_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setPackageScanTimeLimit", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Keeps the TimeUnit wrapper alive across the Java call, because its own handle was
			// passed.
			GC.KeepAlive (timeUnit);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setRegisterForLocationServices, which takes one
		/// boolean.
		/// </summary>
		static Delegate cb_setRegisterForLocationServices_Z;
		static Delegate GetSetRegisterForLocationServices_ZHandler ()
		{
			if (cb_setRegisterForLocationServices_Z == null)
				cb_setRegisterForLocationServices_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetRegisterForLocationServices_Z);
			return cb_setRegisterForLocationServices_Z;
		}

		/// <summary>
		/// Passes the boolean straight to the virtual method and returns the result to Java as a
		/// new local reference.
		/// </summary>
		static IntPtr n_SetRegisterForLocationServices_Z (IntPtr jnienv, IntPtr native__this, bool registerForLocationServices)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetRegisterForLocationServices (registerForLocationServices));
		}

		static IntPtr id_setRegisterForLocationServices_Z;
		[Register ("setRegisterForLocationServices", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetRegisterForLocationServices_ZHandler")]
		public virtual unsafe Config SetRegisterForLocationServices (bool registerForLocationServices)
		{
			// Resolves the "(Z)" method ID on first use and passes the flag as a single JValue.
			if (id_setRegisterForLocationServices_Z == IntPtr.Zero)
				id_setRegisterForLocationServices_Z = JNIEnv.GetMethodID (class_ref, "setRegisterForLocationServices", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (registerForLocationServices);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setRegisterForLocationServices_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setRegisterForLocationServices", "(Z)Lcom/solvinia/TrustDefender/Config;"),
						__args),
					JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setRegisterForPush, which takes one boolean.
		/// </summary>
		static Delegate cb_setRegisterForPush_Z;
		static Delegate GetSetRegisterForPush_ZHandler ()
		{
			if (cb_setRegisterForPush_Z == null)
				cb_setRegisterForPush_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetRegisterForPush_Z);
			return cb_setRegisterForPush_Z;
		}

		/// <summary>
		/// Java-to-managed entry for setRegisterForPush.
		/// </summary>
		static IntPtr n_SetRegisterForPush_Z (IntPtr jnienv, IntPtr native__this, bool registerForPush)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetRegisterForPush (registerForPush));
		}

		static IntPtr id_setRegisterForPush_Z;
		[Register ("setRegisterForPush", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetRegisterForPush_ZHandler")]
		public virtual unsafe Config SetRegisterForPush (bool registerForPush)
		{
			// Resolves the method ID once, then dispatches by comparing the runtime type with
			// ThresholdType.
			if (id_setRegisterForPush_Z == IntPtr.Zero)
				id_setRegisterForPush_Z = JNIEnv.GetMethodID (class_ref, "setRegisterForPush", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (registerForPush);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setRegisterForPush_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setRegisterForPush", "(Z)Lcom/solvinia/TrustDefender/Config;"),
						__args),
					JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the callback delegate for setScreenOffTimeout, which takes an int amount and a
		/// TimeUnit.
		/// </summary>
		static Delegate cb_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_;
		static Delegate GetSetScreenOffTimeout_ILjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_ == null)
				cb_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetScreenOffTimeout_ILjava_util_concurrent_TimeUnit_);
			return cb_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// Wraps the incoming TimeUnit without taking ownership and calls the virtual method.
		/// </summary>
		static IntPtr n_SetScreenOffTimeout_ILjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, int screenOffTimeout, IntPtr native_timeUnit)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			TimeUnit timeUnit = Java.Lang.Object.GetObject<TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetScreenOffTimeout (screenOffTimeout, timeUnit));
			return __ret;
		}

		static IntPtr id_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_;
		[Register ("setScreenOffTimeout", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;", "GetSetScreenOffTimeout_ILjava_util_concurrent_TimeUnit_Handler")]
		public virtual unsafe Config SetScreenOffTimeout (int screenOffTimeout, TimeUnit timeUnit)
		{
			// Caches the "(ILjava/util/concurrent/TimeUnit;)" method ID for setScreenOffTimeout.
			if (id_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
				id_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "setScreenOffTimeout", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [2];
			__args [0] = new JValue (screenOffTimeout);
			__args [1] = new JValue (timeUnit);
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setScreenOffTimeout_ILjava_util_concurrent_TimeUnit_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setScreenOffTimeout", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Keeps the TimeUnit wrapper reachable until the Java call returns.
			GC.KeepAlive (timeUnit);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setTimeout, which takes an int amount and a TimeUnit.
		/// </summary>
		static Delegate cb_setTimeout_ILjava_util_concurrent_TimeUnit_;
		static Delegate GetSetTimeout_ILjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setTimeout_ILjava_util_concurrent_TimeUnit_ == null)
				cb_setTimeout_ILjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetTimeout_ILjava_util_concurrent_TimeUnit_);
			return cb_setTimeout_ILjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// Java-to-managed entry: converts the TimeUnit reference without ownership and calls the
		/// virtual SetTimeout.
		/// </summary>
		static IntPtr n_SetTimeout_ILjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_timeUnit)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			TimeUnit timeUnit = Java.Lang.Object.GetObject<TimeUnit> (native_timeUnit, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetTimeout (timeout, timeUnit));
			return __ret;
		}

		static IntPtr id_setTimeout_ILjava_util_concurrent_TimeUnit_;
		[Register ("setTimeout", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;", "GetSetTimeout_ILjava_util_concurrent_TimeUnit_Handler")]
		public virtual unsafe Config SetTimeout (int timeout, TimeUnit timeUnit)
		{
			// Caches the "(ILjava/util/concurrent/TimeUnit;)" method ID for setTimeout.
			if (id_setTimeout_ILjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
				id_setTimeout_ILjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "setTimeout", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [2];
			// Slot 0 holds the int amount and slot 1 the TimeUnit, in the order the signature
			// lists them.
			__args [0] = new JValue (timeout);
			__args [1] = new JValue (timeUnit);
			Config __ret;
			if (((object) this).GetType () == ThresholdType)
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setTimeout_ILjava_util_concurrent_TimeUnit_,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				__ret = Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setTimeout", "(ILjava/util/concurrent/TimeUnit;)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
			Config result = __ret;
			// Keeps the TimeUnit wrapper alive until after the Java call.
			GC.KeepAlive (timeUnit);
			return result;
		}

		/// <summary>
		/// Caches the callback delegate for setUseOKHTTP, which takes one boolean.
		/// </summary>
		static Delegate cb_setUseOKHTTP_Z;
		static Delegate GetSetUseOKHTTP_ZHandler ()
		{
			if (cb_setUseOKHTTP_Z == null)
				cb_setUseOKHTTP_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetUseOKHTTP_Z);
			return cb_setUseOKHTTP_Z;
		}

		/// <summary>
		/// Passes the boolean to the virtual method, so a managed override receives it unchanged.
		/// </summary>
		static IntPtr n_SetUseOKHTTP_Z (IntPtr jnienv, IntPtr native__this, bool useOKHTTP)
		{
			Config __this = Java.Lang.Object.GetObject<Config> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetUseOKHTTP (useOKHTTP));
		}

		static IntPtr id_setUseOKHTTP_Z;
		[Register ("setUseOKHTTP", "(Z)Lcom/solvinia/TrustDefender/Config;", "GetSetUseOKHTTP_ZHandler")]
		public virtual unsafe Config SetUseOKHTTP (bool useOKHTTP)
		{
			// Resolves the "(Z)" method ID on first use, then chooses the dispatch path by runtime
			// type as every virtual method in this class does.
			if (id_setUseOKHTTP_Z == IntPtr.Zero)
				id_setUseOKHTTP_Z = JNIEnv.GetMethodID (class_ref, "setUseOKHTTP", "(Z)Lcom/solvinia/TrustDefender/Config;");
			JValue *__args = stackalloc JValue [1];
			__args [0] = new JValue (useOKHTTP);
			if (((object) this).GetType () == ThresholdType)
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallObjectMethod(((Java.Lang.Object) this).Handle,
							id_setUseOKHTTP_Z,
							__args),
							JniHandleOwnership.TransferLocalRef);
			else
				return Java.Lang.Object.GetObject<Config>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object) this).Handle,
							ThresholdClass,
							JNIEnv.GetMethodID(ThresholdClass, "setUseOKHTTP", "(Z)Lcom/solvinia/TrustDefender/Config;"),
							__args),
							JniHandleOwnership.TransferLocalRef);
		}
	}
}
