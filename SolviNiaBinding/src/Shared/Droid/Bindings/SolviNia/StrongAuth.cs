/*
 * Exposes a Java StrongAuth class to C# through JNI, together with its nested status enum, a
 * configuration class with six string settings, and two callback interfaces. Each wrapper finds
 * its Java class on first use through class_ref and caches field and method IDs in fields that
 * stay zero until the first lookup. For each call, C# strings are copied into JNI local
 * references, passed in a stack-allocated JValue array, and deleted once the call returns.
 * Returned handles are wrapped with GetObject or GetArray, which take over the local reference.
 * Calls flow both ways: the Invoker classes forward C# calls to a Java object, while their static
 * n_ methods, named by the handler strings in the interfaces' Register attributes, carry Java
 * calls into a C# implementation.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
    /// <summary>
    /// DoNotGenerateAcw=true makes this type bind to an existing Java class instead of producing a
    /// Java wrapper of its own; the protected handle constructor is the only way an instance arises
    /// here.
    /// </summary>
    [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth", DoNotGenerateAcw=true)]
    public class StrongAuth : global::Java.Lang.Object {
        /// <summary>
        /// These are C# constants, so their values are compiled into calling code; the Register
        /// attribute only records which Java field each one mirrors, so editing a value here does
        /// not change what Java uses.
        /// </summary>
        [Register ("AUTH_ACTION")]
        public const string AuthAction = (string) "auth_action";
        [Register ("AUTH_CONTEXT")]
        public const string AuthContext = (string) "auth_context";
        [Register ("AUTH_METHOD")]
        public const string AuthMethod = (string) "auth_method";
        [Register ("AUTH_PROMPT")]
        public const string AuthPrompt = (string) "auth_prompt";
        [Register ("AUTH_SESSION")]
        public const string AuthSession = (string) "auth_session";
        [Register ("AUTH_TITLE")]
        public const string AuthTitle = (string) "title";

        /// <summary>
        /// Holds the class reference once FindClass has found it; it starts as zero, and the ref
        /// parameter below fills it in on the first access so later accesses reuse it.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                // Each nested wrapper has its own class_ref; inside a nested type the name
                // resolves to that type's member, not to this one.
                return JNIEnv.FindClass ("com/solvinia/TrustDefender/StrongAuth", ref java_class_handle);
            }
        }

        /// <summary>
        /// The Java.Lang.Object base compares ThresholdClass and ThresholdType with the object's
        /// actual type to decide how to dispatch member calls, so both must name this exact class
        /// and type.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (StrongAuth); }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java handle; transfer says whether this wrapper
        /// takes over that reference or only borrows it.
        /// </summary>
        protected StrongAuth (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Wraps a Java enum, so its instances come only from the static properties, ValueOf and
        /// Values, and never from C# construction.
        /// </summary>
        [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth$AuthenticationStatus", DoNotGenerateAcw=true)]
        public sealed class AuthenticationStatus : global::Java.Lang.Enum {
            /// <summary>
            /// Cached static field IDs, one per constant; IntPtr.Zero means the ID has not been
            /// looked up yet.
            /// </summary>
            static IntPtr THM_STRONG_AUTH_CANCELLED_jfieldId;
            static IntPtr THM_STRONG_AUTH_FAILED_jfieldId;
            static IntPtr THM_STRONG_AUTH_NOT_POSSIBLE_jfieldId;
            static IntPtr THM_STRONG_AUTH_OK_jfieldId;

            /// <summary>
            /// The first read looks up the field ID and then reads the static field. Later reads
            /// skip the lookup but still fetch the field from Java each time and wrap the result.
            /// </summary>
            [Register ("THM_STRONG_AUTH_CANCELLED")]
            public static global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus ThmStrongAuthCancelled {
                get {
                    if (THM_STRONG_AUTH_CANCELLED_jfieldId == IntPtr.Zero)
                        THM_STRONG_AUTH_CANCELLED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_STRONG_AUTH_CANCELLED", "Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_STRONG_AUTH_CANCELLED_jfieldId);
                    // TransferLocalRef hands the local reference returned by GetStaticObjectField
                    // to the wrapper, which is why no DeleteLocalRef follows.
                    return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus> (__ret, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same lazy-ID, read-and-wrap pattern as ThmStrongAuthCancelled, for the FAILED
            /// constant.
            /// </summary>
            [Register ("THM_STRONG_AUTH_FAILED")]
            public static global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus ThmStrongAuthFailed {
                get {
                    if (THM_STRONG_AUTH_FAILED_jfieldId == IntPtr.Zero)
                        THM_STRONG_AUTH_FAILED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_STRONG_AUTH_FAILED", "Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_STRONG_AUTH_FAILED_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus> (__ret, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same pattern for the NOT_POSSIBLE constant; only the Java field name in the lookup
            /// differs.
            /// </summary>
            [Register ("THM_STRONG_AUTH_NOT_POSSIBLE")]
            public static global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus ThmStrongAuthNotPossible {
                get {
                    if (THM_STRONG_AUTH_NOT_POSSIBLE_jfieldId == IntPtr.Zero)
                        THM_STRONG_AUTH_NOT_POSSIBLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_STRONG_AUTH_NOT_POSSIBLE", "Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_STRONG_AUTH_NOT_POSSIBLE_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus> (__ret, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same pattern for the OK constant.
            /// </summary>
            [Register ("THM_STRONG_AUTH_OK")]
            public static global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus ThmStrongAuthOk {
                get {
                    if (THM_STRONG_AUTH_OK_jfieldId == IntPtr.Zero)
                        THM_STRONG_AUTH_OK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THM_STRONG_AUTH_OK", "Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                    IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THM_STRONG_AUTH_OK_jfieldId);
                    return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus> (__ret, JniHandleOwnership.TransferLocalRef);
                }
            }

            internal static IntPtr java_class_handle;
            /// <summary>
            /// The new modifier hides any inherited class_ref, so inside this enum the name refers
            /// to the enum's own Java class. Every field and method lookup in this class depends on
            /// that.
            /// </summary>
            internal new static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/solvinia/TrustDefender/StrongAuth$AuthenticationStatus", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (AuthenticationStatus); }
            }

            /// <summary>
            /// Internal, so outside code gets instances only from the enum's static members, never
            /// by wrapping a handle itself.
            /// </summary>
            internal AuthenticationStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Static method ID for valueOf, looked up once against the enum's class.
            /// </summary>
            static IntPtr id_valueOf_Ljava_lang_String_;
            [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;", "")]
            public static unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus ValueOf (string name)
            {
                // ValueOf copies the name into a Java string, calls the enum's static valueOf and
                // wraps the returned constant. The name must match a Java constant exactly, for
                // example "THM_STRONG_AUTH_OK", because Java's valueOf rejects anything else.
                if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
                    id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                IntPtr native_name = JNIEnv.NewString (name);
                try {
                    // The single-slot argument array lives on the stack only for this call, which
                    // is enough because the JNI call is synchronous.
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_name);
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    // The finally block deletes the Java string whether valueOf returns or throws,
                    // so repeated calls do not pile up local references.
                    JNIEnv.DeleteLocalRef (native_name);
                }
            }

            /// <summary>
            /// Static method ID for values, looked up once.
            /// </summary>
            static IntPtr id_values;
            [global::Android.Runtime.Register ("values", "()[Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;", "")]
            public static unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus[] Values ()
            {
                // Values calls the Java values() method and turns the returned Java array into a
                // C# array of wrappers. GetArray takes over the array's local reference and uses
                // the given element type to wrap each entry.
                if (id_values == IntPtr.Zero)
                    id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                return (global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus));
            }

        }

        /// <summary>
        /// Lets C# call a Java object that implements the callback interface. The Register
        /// attribute on IStrongAuthCallback names this type, so the runtime uses it when such a
        /// Java object reaches C#.
        /// </summary>
        [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth$StrongAuthCallback", DoNotGenerateAcw=true)]
        internal class IStrongAuthCallbackInvoker : global::Java.Lang.Object, global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthCallback {

            /// <summary>
            /// Looked up once when the type is first used; Validate uses it to check that an
            /// incoming handle really implements the interface.
            /// </summary>
            static IntPtr java_class_ref = JNIEnv.FindClass ("com/solvinia/TrustDefender/StrongAuth$StrongAuthCallback");

            /// <summary>
            /// Global reference to the actual runtime class of the wrapped object, which may be a
            /// concrete implementing class. This instance owns it and releases it in Dispose.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Resolves a handle to an IStrongAuthCallback wrapper, letting GetObject choose the
            /// wrapper type.
            /// </summary>
            public static global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthCallback> (handle, transfer);
            }

            /// <summary>
            /// Runs inside the constructor's base call, before the base class stores the handle. An
            /// object that is not an instance of the interface throws InvalidCastException naming
            /// its real Java class.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.solvinia.TrustDefender.StrongAuth.StrongAuthCallback"));
                return handle;
            }

            /// <summary>
            /// Deletes the global class reference first and then zeroes it, so a second Dispose
            /// does not delete it again. Only after that does the base release the object handle.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// After validation, the object's class comes back as a local reference. It is promoted
            /// to a global one so it stays valid after the current JNI frame, and the local copy is
            /// deleted at once.
            /// </summary>
            public IStrongAuthCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Returns this instance's runtime class rather than the interface class, so method IDs
            /// are resolved against the concrete implementation.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return this.class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (IStrongAuthCallbackInvoker); }
            }

            /// <summary>
            /// Cached delegate for the Java-to-C# route, created on the first request and reused
            /// afterwards.
            /// </summary>
            static Delegate cb_callIntent_Landroid_content_Intent_;
#pragma warning disable 0169
            /// <summary>
            /// Reached only by name, from the handler string in the Register attribute on
            /// IStrongAuthCallback.CallIntent, when the runtime binds a C# implementation's native
            /// methods. JNINativeWrapper wraps n_CallIntent for calls that come in from Java.
            /// </summary>
            static Delegate GetCallIntent_Landroid_content_Intent_Handler ()
            {
                if (cb_callIntent_Landroid_content_Intent_ == null)
                    cb_callIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_CallIntent_Landroid_content_Intent_);
                return cb_callIntent_Landroid_content_Intent_;
            }

            /// <summary>
            /// Entry point for Java calling callIntent on a C# implementation. Both handles belong
            /// to the Java caller for the call's duration, hence DoNotTransfer. The int result goes
            /// back to Java unchanged.
            /// </summary>
            static int n_CallIntent_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthCallback __this = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.CallIntent (p0);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance rather than static, because the ID is looked up on this instance's own
            /// class_ref, which can differ between wrapped objects.
            /// </summary>
            IntPtr id_callIntent_Landroid_content_Intent_;
            /// <summary>
            /// Forwards a C# call to the Java object's callIntent, passing the Intent's handle and
            /// returning Java's int result as is.
            /// </summary>
            public unsafe int CallIntent (global::Android.Content.Intent p0)
            {
                if (id_callIntent_Landroid_content_Intent_ == IntPtr.Zero)
                    id_callIntent_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "callIntent", "(Landroid/content/Intent;)I");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                // CallIntMethod dispatches virtually on the wrapped object, so the implementing
                // class's override runs.
                int __ret = JNIEnv.CallIntMethod (Handle, id_callIntent_Landroid_content_Intent_, __args);
                return __ret;
            }

        }

        /// <summary>
        /// Wraps the Java configuration object that carries the six auth strings. Instances are
        /// built from C# through the two public constructors or adjusted through the setters.
        /// </summary>
        [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration", DoNotGenerateAcw=true)]
        public sealed class StrongAuthConfiguration : global::Java.Lang.Object {
            internal static IntPtr java_class_handle;
            internal static IntPtr class_ref {
                get {
                    return JNIEnv.FindClass ("com/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration", ref java_class_handle);
                }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (StrongAuthConfiguration); }
            }

            /// <summary>
            /// Wraps an existing Java configuration handle; internal, so only the runtime and this
            /// assembly create wrappers this way.
            /// </summary>
            internal StrongAuthConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Static ID of the Java no-argument constructor.
            /// </summary>
            static IntPtr id_ctor;
            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/constructor[@name='StrongAuth.StrongAuthConfiguration' and count(parameter)=0]"
            [Register (".ctor", "()V", "")]
            public StrongAuthConfiguration () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    if (GetType () != typeof (StrongAuthConfiguration)) {
                        SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
                        JNIEnv.FinishCreateInstance (Handle, "()V");
                        return;
                    }
                    // Looks up the no-argument constructor once, creates the Java object, and lets
                    // SetHandle take over the returned local reference as this wrapper's handle.
                    if (id_ctor == IntPtr.Zero)
                        id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
                    SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
                } finally {
                }
            }

            /// <summary>
            /// Static ID of the six-string Java constructor, looked up the first time that
            /// constructor is used.
            /// </summary>
            static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/constructor[@name='StrongAuth.StrongAuthConfiguration' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String']]"
            [Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
            public unsafe StrongAuthConfiguration (string auth_action, string auth_method, string auth_session, string auth_context, string auth_title, string auth_prompt) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                // All six strings become Java strings before the try block, in the Java
                // signature's order: action, method, session, context, title, prompt. This order
                // differs from the constants and setters, so new
                // StrongAuthConfiguration("a","m","s","c","t","p") puts "t" in the fifth slot, the
                // title.
                IntPtr native_auth_action = JNIEnv.NewString (auth_action);
                IntPtr native_auth_method = JNIEnv.NewString (auth_method);
                IntPtr native_auth_session = JNIEnv.NewString (auth_session);
                IntPtr native_auth_context = JNIEnv.NewString (auth_context);
                IntPtr native_auth_title = JNIEnv.NewString (auth_title);
                IntPtr native_auth_prompt = JNIEnv.NewString (auth_prompt);
                try {
                    // Argument slots 0 to 5 must stay in the same order as the descriptor string,
                    // since JNI matches arguments by position alone.
                    JValue* __args = stackalloc JValue [6];
                    __args [0] = new JValue (native_auth_action);
                    __args [1] = new JValue (native_auth_method);
                    __args [2] = new JValue (native_auth_session);
                    __args [3] = new JValue (native_auth_context);
                    __args [4] = new JValue (native_auth_title);
                    __args [5] = new JValue (native_auth_prompt);
                    if (GetType () != typeof (StrongAuthConfiguration)) {
                        SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args), JniHandleOwnership.TransferLocalRef);
                        JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
                        return;
                    }

                    // The ID is looked up on first use, then the Java object is created with all
                    // six strings and its local reference becomes this wrapper's handle.
                    if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                        id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
                    SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
                } finally {
                    // Runs after construction succeeds or throws. It frees only this side's local
                    // string references; any strings the Java object keeps are held through its
                    // own references.
                    JNIEnv.DeleteLocalRef (native_auth_action);
                    JNIEnv.DeleteLocalRef (native_auth_method);
                    JNIEnv.DeleteLocalRef (native_auth_session);
                    JNIEnv.DeleteLocalRef (native_auth_context);
                    JNIEnv.DeleteLocalRef (native_auth_title);
                    JNIEnv.DeleteLocalRef (native_auth_prompt);
                }
            }

            /// <summary>
            /// Static method ID, which is enough because the class is sealed and class_ref always
            /// names the same Java class.
            /// </summary>
            static IntPtr id_setAuthAction_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/method[@name='setAuthAction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("setAuthAction", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;", "")]
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration SetAuthAction (string auth_action)
            {
                // Each setter follows the same steps: look up the method ID once, copy the string
                // to Java, call the Java setter on this object, wrap whatever object it returns,
                // then free the string in finally. The returned wrapper is the only result, so
                // chaining depends on what Java returns.
                if (id_setAuthAction_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAuthAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthAction", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;");
                IntPtr native_auth_action = JNIEnv.NewString (auth_action);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_auth_action);
                    // TransferLocalRef gives the returned reference to the wrapper. Whether it is
                    // this same object is up to the Java setter.
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_setAuthAction_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    // Deleted even when the Java call throws.
                    JNIEnv.DeleteLocalRef (native_auth_action);
                }
            }

            /// <summary>
            /// Static ID for setAuthContext, looked up on the first call.
            /// </summary>
            static IntPtr id_setAuthContext_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/method[@name='setAuthContext' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("setAuthContext", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;", "")]
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration SetAuthContext (string auth_context)
            {
                // Same lookup, copy, call, wrap and release steps as SetAuthAction, applied to the
                // context string.
                if (id_setAuthContext_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAuthContext_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthContext", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;");
                IntPtr native_auth_context = JNIEnv.NewString (auth_context);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_auth_context);
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_setAuthContext_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    JNIEnv.DeleteLocalRef (native_auth_context);
                }
            }

            /// <summary>
            /// Static ID for setAuthMethod, looked up on the first call.
            /// </summary>
            static IntPtr id_setAuthMethod_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/method[@name='setAuthMethod' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("setAuthMethod", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;", "")]
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration SetAuthMethod (string auth_method)
            {
                // Same steps as SetAuthAction, applied to the method string.
                if (id_setAuthMethod_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAuthMethod_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthMethod", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;");
                IntPtr native_auth_method = JNIEnv.NewString (auth_method);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_auth_method);
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_setAuthMethod_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    JNIEnv.DeleteLocalRef (native_auth_method);
                }
            }

            /// <summary>
            /// Static ID for setAuthPrompt, looked up on the first call.
            /// </summary>
            static IntPtr id_setAuthPrompt_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/method[@name='setAuthPrompt' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("setAuthPrompt", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;", "")]
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration SetAuthPrompt (string auth_prompt)
            {
                // Same steps as SetAuthAction, applied to the prompt string.
                if (id_setAuthPrompt_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAuthPrompt_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthPrompt", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;");
                IntPtr native_auth_prompt = JNIEnv.NewString (auth_prompt);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_auth_prompt);
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_setAuthPrompt_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    JNIEnv.DeleteLocalRef (native_auth_prompt);
                }
            }

            /// <summary>
            /// Static ID for setAuthSession, looked up on the first call.
            /// </summary>
            static IntPtr id_setAuthSession_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/method[@name='setAuthSession' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("setAuthSession", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;", "")]
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration SetAuthSession (string auth_session)
            {
                // Same steps as SetAuthAction, applied to the session string.
                if (id_setAuthSession_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAuthSession_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthSession", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;");
                IntPtr native_auth_session = JNIEnv.NewString (auth_session);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_auth_session);
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_setAuthSession_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    JNIEnv.DeleteLocalRef (native_auth_session);
                }
            }

            /// <summary>
            /// Static ID for setAuthTitle, looked up on the first call.
            /// </summary>
            static IntPtr id_setAuthTitle_Ljava_lang_String_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender']/class[@name='StrongAuth.StrongAuthConfiguration']/method[@name='setAuthTitle' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("setAuthTitle", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;", "")]
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration SetAuthTitle (string auth_title)
            {
                // Same steps as SetAuthAction, applied to the title string.
                if (id_setAuthTitle_Ljava_lang_String_ == IntPtr.Zero)
                    id_setAuthTitle_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthTitle", "(Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration;");
                IntPtr native_auth_title = JNIEnv.NewString (auth_title);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_auth_title);
                    global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.StrongAuthConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_setAuthTitle_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                } finally {
                    JNIEnv.DeleteLocalRef (native_auth_title);
                }
            }

        }

        /// <summary>
        /// Wraps a Java object implementing the prompt callback. That interface extends the basic
        /// callback, so this invoker carries both prompt and callIntent.
        /// </summary>
        [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth$StrongAuthPromptCallback", DoNotGenerateAcw=true)]
        internal class IStrongAuthPromptCallbackInvoker : global::Java.Lang.Object, global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback {

            /// <summary>
            /// Used only by Validate to check that an incoming handle implements the prompt
            /// interface.
            /// </summary>
            static IntPtr java_class_ref = JNIEnv.FindClass ("com/solvinia/TrustDefender/StrongAuth$StrongAuthPromptCallback");

            /// <summary>
            /// Global reference to the wrapped object's runtime class, owned by this instance and
            /// released in Dispose.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Resolves a handle to an IStrongAuthPromptCallback wrapper through GetObject.
            /// </summary>
            public static global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback> (handle, transfer);
            }

            /// <summary>
            /// Throws InvalidCastException before construction continues if the Java object does
            /// not implement the prompt interface.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.solvinia.TrustDefender.StrongAuth.StrongAuthPromptCallback"));
                return handle;
            }

            /// <summary>
            /// Frees the global class reference once and zeroes it, so a repeated Dispose skips it,
            /// then lets the base release the handle.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Validates the handle, then turns the object's class into a global reference and
            /// deletes the temporary local one.
            /// </summary>
            public IStrongAuthPromptCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Returns this instance's class so the prompt and callIntent IDs resolve against the
            /// concrete implementation.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return this.class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return typeof (IStrongAuthPromptCallbackInvoker); }
            }

            /// <summary>
            /// Cached delegate for Java calling prompt on a C# implementation, created on the first
            /// request.
            /// </summary>
            static Delegate cb_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
            /// <summary>
            /// Found by name through the handler string on IStrongAuthPromptCallback.Prompt, and
            /// wraps n_Prompt for calls arriving from Java.
            /// </summary>
            static Delegate GetPrompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
            {
                if (cb_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                    cb_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
                return cb_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
            }

            /// <summary>
            /// Copies the three Java strings into C# strings without taking their references, which
            /// Java still owns, and calls the C# Prompt. The returned status is then turned into a
            /// new local reference for Java to receive as the result.
            /// </summary>
            static IntPtr n_Prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
            {
                global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback __this = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
                string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
                string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prompt (p0, p1, p2));
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance method ID, because it is resolved against this instance's own
            /// class_ref.
            /// </summary>
            IntPtr id_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
            /// <summary>
            /// Copies the three strings to Java in p0, p1, p2 order, calls prompt on the Java
            /// object, and wraps the returned status constant with TransferLocalRef.
            /// </summary>
            public unsafe global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus Prompt (string p0, string p1, string p2)
            {
                if (id_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                    id_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "prompt", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;");
                IntPtr native_p0 = JNIEnv.NewString (p0);
                IntPtr native_p1 = JNIEnv.NewString (p1);
                IntPtr native_p2 = JNIEnv.NewString (p2);
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus __ret = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus> (JNIEnv.CallObjectMethod  (Handle, id_prompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                // The string references are freed only after the result has been wrapped. This
                // runs only when the call returns normally, because there is no finally block
                // here.
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
                return __ret;
            }

            /// <summary>
            /// Needed here as well because IStrongAuthPromptCallback inherits callIntent, so this
            /// invoker routes Java callIntent calls too.
            /// </summary>
            static Delegate cb_callIntent_Landroid_content_Intent_;
#pragma warning disable 0169
            /// <summary>
            /// Named by the handler string on IStrongAuthCallback.CallIntent together with this
            /// type's own registration, and wraps n_CallIntent for incoming Java calls.
            /// </summary>
            static Delegate GetCallIntent_Landroid_content_Intent_Handler ()
            {
                if (cb_callIntent_Landroid_content_Intent_ == null)
                    cb_callIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_CallIntent_Landroid_content_Intent_);
                return cb_callIntent_Landroid_content_Intent_;
            }

            /// <summary>
            /// Resolves the C# prompt-callback object and the Intent without taking their
            /// references, then returns the C# implementation's int result to Java.
            /// </summary>
            static int n_CallIntent_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback __this = global::Java.Lang.Object.GetObject<global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthPromptCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
                int __ret = __this.CallIntent (p0);
                return __ret;
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance ID for callIntent, resolved on this instance's class.
            /// </summary>
            IntPtr id_callIntent_Landroid_content_Intent_;
            /// <summary>
            /// Forwards CallIntent to the wrapped Java object and returns its int result, like the
            /// method of the same name in IStrongAuthCallbackInvoker.
            /// </summary>
            public unsafe int CallIntent (global::Android.Content.Intent p0)
            {
                if (id_callIntent_Landroid_content_Intent_ == IntPtr.Zero)
                    id_callIntent_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "callIntent", "(Landroid/content/Intent;)I");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                int __ret = JNIEnv.CallIntMethod (Handle, id_callIntent_Landroid_content_Intent_, __args);
                return __ret;
            }

        }

        /// <summary>
        /// The third Register argument names the invoker type used when a Java object of this
        /// interface has to be wrapped in C#. A C# implementation must supply a Java handle through
        /// IJavaObject.
        /// </summary>
        [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth$StrongAuthCallback", "", "Shared.Droid.Bindings.SolviNia.StrongAuth/IStrongAuthCallbackInvoker")]
        public interface IStrongAuthCallback : IJavaObject, IDisposable {

            /// <summary>
            /// The connector string names the handler method and its type, which the runtime uses
            /// to route Java calls of callIntent into a C# implementation.
            /// </summary>
            [Register ("callIntent", "(Landroid/content/Intent;)I", "GetCallIntent_Landroid_content_Intent_Handler:Shared.Droid.Bindings.SolviNia.StrongAuth/IStrongAuthCallbackInvoker, SolviNiaBinding")]
            int CallIntent (global::Android.Content.Intent p0);

        }

        /// <summary>
        /// Extends IStrongAuthCallback in the same way as the Java interface, so a C#
        /// implementation must provide both Prompt and CallIntent.
        /// </summary>
        [global::Android.Runtime.Register ("com/solvinia/TrustDefender/StrongAuth$StrongAuthPromptCallback", "", "Shared.Droid.Bindings.SolviNia.StrongAuth/IStrongAuthPromptCallbackInvoker")]
        public interface IStrongAuthPromptCallback : IJavaObject, global::Shared.Droid.Bindings.SolviNia.StrongAuth.IStrongAuthCallback, IDisposable {

            /// <summary>
            /// Takes three strings in positional order and returns one of the AuthenticationStatus
            /// constants, which n_Prompt passes back to Java as the call's result.
            /// </summary>
            [Register ("prompt", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/solvinia/TrustDefender/StrongAuth$AuthenticationStatus;", "GetPrompt_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Shared.Droid.Bindings.SolviNia.StrongAuth/IStrongAuthPromptCallbackInvoker, SolviNiaBinding")]
            global::Shared.Droid.Bindings.SolviNia.StrongAuth.AuthenticationStatus Prompt (string p0, string p1, string p2);

        }
    }
}
