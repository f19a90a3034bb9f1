/*
 * Exposes a Java class to managed code as a Java.Lang.Object peer, and each public member forwards
 * one call across JNI to the Java method named in its Register attribute. Every member follows the
 * same path: look up the Java method ID on first use and cache it in a static field, turn managed
 * arguments into JNI values, invoke the method on this peer's Handle, then turn the returned local
 * reference into a managed string, array or wrapper. Local references created for string and array
 * arguments are released in finally blocks, and array arguments are copied back from Java
 * afterwards. All cached IDs are shared by every instance and are resolved against the single
 * class reference from class_ref.
 */
using System;
using Android.Content;
using Android.Runtime;

namespace Shared.Droid.Bindings.SolviNia
{
    /// <summary>
    /// Binds this managed type to the Java class by its JNI name. DoNotGenerateAcw stops a Java
    /// callable wrapper from being generated for this type, so the Java class itself must be
    /// present in the app for FindClass to succeed.
    /// </summary>
    [Register("com/solvinia/TrustDefender/NativeGathererHelper", DoNotGenerateAcw = true)]
    public class NativeGathererHelper : Java.Lang.Object
    {
        /// <summary>
        /// Class reference that JNIEnv.FindClass fills in on the first read of class_ref. It stays
        /// zero until then, and later reads reuse it instead of looking the class up again.
        /// </summary>
        internal static IntPtr java_class_handle;

        /// <summary>
        /// Method ID of the Java no-argument constructor. It is looked up only when this exact type
        /// is constructed, never for a managed subclass.
        /// </summary>
        static IntPtr id_ctor;
        /// <summary>
        /// Per-method ID cache. Each field starts at IntPtr.Zero, is set by the first call of its
        /// member, and is then reused by every instance. The suffix mirrors the JNI parameter
        /// types, so each overload gets its own field.
        /// </summary>
        static IntPtr id_getBinaryArch;
        static IntPtr id_getSelinuxMode;
        static IntPtr id_attestStrongID_Ljava_lang_String_Ljava_lang_String_Landroid_content_ContentResolver_;
        static IntPtr id_cancel;
        static IntPtr id_checkURLs_arrayLjava_lang_String_;
        static IntPtr id_findAllProcs_Ljava_lang_Class_;
        static IntPtr id_findInstalledProcs_Ljava_lang_Class_;
        static IntPtr id_findPackages_arrayLjava_lang_String_III;
        static IntPtr id_findPermissions_arrayLjava_lang_String_;
        /// <summary>
        /// Kept apart from id_findPermissions_arrayLjava_lang_String_ because the two Java
        /// overloads have different JNI signatures, and an ID resolved for one overload cannot be
        /// used to call the other.
        /// </summary>
        static IntPtr id_findPermissions_arrayS;
        static IntPtr id_findRunningProcs_Ljava_lang_Class_;
        static IntPtr id_getAddresses_Ljava_lang_Class_;
        static IntPtr id_getConfig_Ljava_lang_String_;
        static IntPtr id_getFontList_Ljava_lang_String_;
        static IntPtr id_getNetworkInfo;
        static IntPtr id_getRandomString_I;
        static IntPtr id_hashFile_Ljava_lang_String_;
        static IntPtr id_init_ILjava_lang_String_I;
        static IntPtr id_initPackageManager;
        static IntPtr id_jniDetectedDebugStatus;
        static IntPtr id_md5_Ljava_lang_String_;
        static IntPtr id_setConfig_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_setInfoLogging_I;
        static IntPtr id_sha1_arrayB;
        static IntPtr id_sha256_arrayB;
        static IntPtr id_sign_arrayBLandroid_content_ContentResolver_;
        static IntPtr id_urlEncode_Ljava_lang_String_;
        static IntPtr id_validatePackage_Ljava_lang_String_;
        static IntPtr id_waitUntilCancelled;
        static IntPtr id_xor_Ljava_lang_String_Ljava_lang_String_;

        /// <summary>
        /// Every GetMethodID call and the threshold class use this reference, so this string must
        /// match the class name in the Register attribute exactly.
        /// </summary>
        internal static IntPtr class_ref => JNIEnv.FindClass("com/solvinia/TrustDefender/NativeGathererHelper", ref java_class_handle);

        /// <summary>
        /// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
        /// managed type this binding stands for, so the base can tell a call on this type from a
        /// call on a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref;

        protected override Type ThresholdType => typeof(NativeGathererHelper);

        /// <summary>
        /// Used by the runtime to wrap a Java instance that already exists. The transfer value says
        /// whether the wrapper takes over the given reference or leaves it with the caller.
        /// </summary>
        protected NativeGathererHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The base is given no handle and DoNotTransfer, so nothing is attached yet; the body
        /// below creates the Java object.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public NativeGathererHelper() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the runtime built this peer for an existing Java
            // object, and returning here avoids creating a second Java instance.
            if (Handle != IntPtr.Zero)
                return;

            // For a managed subclass, the Java object is created from the subclass type, so the
            // runtime uses that subclass's own Java counterpart instead of this class.
            if (GetType() != typeof(NativeGathererHelper))
            {
                // StartCreateInstance allocates the Java object and FinishCreateInstance runs its
                // constructor. The handle is set between the two steps so that Handle is valid
                // when the constructor is run.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V", Array.Empty<JValue>()), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "()V", Array.Empty<JValue>());
                return;
            }

            // The same two-step creation as the subclass branch, but it calls the bound class
            // itself through the cached <init> ID.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor, Array.Empty<JValue>()), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor, Array.Empty<JValue>());
        }

        public string BinaryArch
        {
            // The getter maps to the Java method getBinaryArch. Because of TransferLocalRef,
            // GetString converts the returned local string reference and releases it.
            [Register("getBinaryArch", "()Ljava/lang/String;", "GetGetBinaryArchHandler")]
            get
            {
                if (id_getBinaryArch == IntPtr.Zero)
                    id_getBinaryArch = JNIEnv.GetMethodID(class_ref, "getBinaryArch", "()Ljava/lang/String;");
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getBinaryArch), JniHandleOwnership.TransferLocalRef);
            }
        }

        public int SelinuxMode
        {
            [Register("getSelinuxMode", "()I", "GetGetSelinuxModeHandler")]
            get
            {
                // The Java int is returned as it is, with no conversion and no reference to clean
                // up.
                if (id_getSelinuxMode == IntPtr.Zero)
                    id_getSelinuxMode = JNIEnv.GetMethodID(class_ref, "getSelinuxMode", "()I");
                return JNIEnv.CallIntMethod(Handle, id_getSelinuxMode);
            }
        }

        /// <summary>
        /// Both strings become new local references that must be freed. The ContentResolver is
        /// passed through its own handle, so it creates no reference of its own to delete.
        /// </summary>
        [Register("attestStrongID", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/ContentResolver;)[Ljava/lang/String;", "")]
        public unsafe string[] AttestStrongID(string p0, string p1, ContentResolver p2)
        {
            if (id_attestStrongID_Ljava_lang_String_Ljava_lang_String_Landroid_content_ContentResolver_ == IntPtr.Zero)
                id_attestStrongID_Ljava_lang_String_Ljava_lang_String_Landroid_content_ContentResolver_ = JNIEnv.GetMethodID(class_ref, "attestStrongID", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/ContentResolver;)[Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            string[] result;
            try
            {
                // Argument buffer on the stack. Its slots must follow the parameter order of the
                // JNI signature; any other order would hand values to the wrong Java parameters.
                JValue* args = stackalloc JValue[3];
                args[0] = new JValue(native_p0);
                args[1] = new JValue(native_p1);
                args[2] = new JValue(p2);
                // GetArray with typeof(string) turns the returned Java String array into a managed
                // string[] and releases that local reference.
                result = (string[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_attestStrongID_Ljava_lang_String_Ljava_lang_String_Landroid_content_ContentResolver_, args), JniHandleOwnership.TransferLocalRef, typeof(string));
            }
            finally
            {
                // Runs even if the Java call throws, so the argument references do not pile up in
                // the thread's local reference table.
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
            // Keeps the managed ContentResolver wrapper reachable until the call has returned.
            // Without this, the collector could finalize the wrapper and release its Java
            // reference while Java is still using it.
            GC.KeepAlive(p2);
            return result;
        }

        [Register("cancel", "()I", "")]
        public int Cancel()
        {
            if (id_cancel == IntPtr.Zero)
                id_cancel = JNIEnv.GetMethodID(class_ref, "cancel", "()I");
            // The Java int comes back unchanged; what its values mean is decided on the Java side.
            return JNIEnv.CallIntMethod(Handle, id_cancel);
        }

        [Register("checkURLs", "([Ljava/lang/String;)[Ljava/lang/String;", "")]
        public unsafe string[] CheckURLs(string[] p0)
        {
            if (id_checkURLs_arrayLjava_lang_String_ == IntPtr.Zero)
                id_checkURLs_arrayLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "checkURLs", "([Ljava/lang/String;)[Ljava/lang/String;");
            // NewArray copies the managed strings into a new Java array, so Java works on that
            // copy and not on p0 itself.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            string[] result;
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                result = (string[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_checkURLs_arrayLjava_lang_String_, args), JniHandleOwnership.TransferLocalRef, typeof(string));
            }
            finally
            {
                // After the call, the Java array's contents are copied back into p0, so any change
                // Java made to its argument reaches the caller. When p0 is null, the guard skips
                // both the copy-back and the deletion.
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            return result;
        }

        /// <summary>
        /// Takes a Java Class object and returns an untyped Java object. The caller must convert
        /// the result to its concrete type, for example with JavaCast.
        /// </summary>
        [Register("findAllProcs", "(Ljava/lang/Class;)Ljava/lang/Object;", "")]
        public unsafe Java.Lang.Object FindAllProcs(Java.Lang.Class p0)
        {
            if (id_findAllProcs_Ljava_lang_Class_ == IntPtr.Zero)
                id_findAllProcs_Ljava_lang_Class_ = JNIEnv.GetMethodID(class_ref, "findAllProcs", "(Ljava/lang/Class;)Ljava/lang/Object;");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(p0);
            // GetObject wraps the returned local reference in a managed peer and takes ownership
            // of it through TransferLocalRef.
            Java.Lang.Object result = Java.Lang.Object.GetObject<Java.Lang.Object>(JNIEnv.CallObjectMethod(Handle, id_findAllProcs_Ljava_lang_Class_, args), JniHandleOwnership.TransferLocalRef);
            // Keeps the Class wrapper reachable until the call is done; otherwise its Java
            // reference could be released mid-call.
            GC.KeepAlive(p0);
            return result;
        }

        [Register("findInstalledProcs", "(Ljava/lang/Class;)Ljava/lang/Object;", "")]
        public unsafe Java.Lang.Object FindInstalledProcs(Java.Lang.Class p0)
        {
            if (id_findInstalledProcs_Ljava_lang_Class_ == IntPtr.Zero)
                id_findInstalledProcs_Ljava_lang_Class_ = JNIEnv.GetMethodID(class_ref, "findInstalledProcs", "(Ljava/lang/Class;)Ljava/lang/Object;");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(p0);
            // Same pattern as FindAllProcs: the Class is passed by its handle and the result is
            // wrapped as a plain Java.Lang.Object.
            Java.Lang.Object result = Java.Lang.Object.GetObject<Java.Lang.Object>(JNIEnv.CallObjectMethod(Handle, id_findInstalledProcs_Ljava_lang_Class_, args), JniHandleOwnership.TransferLocalRef);
            GC.KeepAlive(p0);
            return result;
        }

        [Register("findPackages", "([Ljava/lang/String;III)I", "")]
        public unsafe int FindPackages(string[] p0, int p1, int p2, int p3)
        {
            if (id_findPackages_arrayLjava_lang_String_III == IntPtr.Zero)
                id_findPackages_arrayLjava_lang_String_III = JNIEnv.GetMethodID(class_ref, "findPackages", "([Ljava/lang/String;III)I");
            // Only the string array needs a local reference and a copy-back; the three ints travel
            // as plain JNI values.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            int result;
            try
            {
                JValue* args = stackalloc JValue[4];
                args[0] = new JValue(native_p0);
                args[1] = new JValue(p1);
                args[2] = new JValue(p2);
                args[3] = new JValue(p3);
                // The Java int result is returned directly. The finally block still runs first, so
                // p0 already holds any array changes when the caller sees the result.
                result = JNIEnv.CallIntMethod(Handle, id_findPackages_arrayLjava_lang_String_III, args);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            return result;
        }

        [Register("findPermissions", "([Ljava/lang/String;)[S", "")]
        public unsafe short[] FindPermissions(string[] p0)
        {
            if (id_findPermissions_arrayLjava_lang_String_ == IntPtr.Zero)
                id_findPermissions_arrayLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "findPermissions", "([Ljava/lang/String;)[S");
            // The strings are copied into a Java array in the same way as CheckURLs, including the
            // copy-back afterwards.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            short[] result;
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The signature returns "[S", so typeof(short) tells GetArray to build a managed
                // short[].
                result = (short[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_findPermissions_arrayLjava_lang_String_, args), JniHandleOwnership.TransferLocalRef, typeof(short));
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            return result;
        }

        /// <summary>
        /// The managed argument type picks the overload: a short[] here, a string[] above. Each one
        /// maps to a different Java signature and cached ID.
        /// </summary>
        [Register("findPermissions", "([S)[Ljava/lang/String;", "")]
        public unsafe string[] FindPermissions(short[] p0)
        {
            if (id_findPermissions_arrayS == IntPtr.Zero)
                id_findPermissions_arrayS = JNIEnv.GetMethodID(class_ref, "findPermissions", "([S)[Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            string[] result;
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                result = (string[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_findPermissions_arrayS, args), JniHandleOwnership.TransferLocalRef, typeof(string));
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            return result;
        }

        [Register("findRunningProcs", "(Ljava/lang/Class;)Ljava/lang/Object;", "")]
        public unsafe Java.Lang.Object FindRunningProcs(Java.Lang.Class p0)
        {
            if (id_findRunningProcs_Ljava_lang_Class_ == IntPtr.Zero)
                id_findRunningProcs_Ljava_lang_Class_ = JNIEnv.GetMethodID(class_ref, "findRunningProcs", "(Ljava/lang/Class;)Ljava/lang/Object;");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(p0);
            // Same pattern as FindAllProcs, but it calls findRunningProcs.
            Java.Lang.Object result = Java.Lang.Object.GetObject<Java.Lang.Object>(JNIEnv.CallObjectMethod(Handle, id_findRunningProcs_Ljava_lang_Class_, args), JniHandleOwnership.TransferLocalRef);
            GC.KeepAlive(p0);
            return result;
        }

        [Register("getAddresses", "(Ljava/lang/Class;)Ljava/lang/Object;", "")]
        public unsafe Java.Lang.Object GetAddresses(Java.Lang.Class p0)
        {
            if (id_getAddresses_Ljava_lang_Class_ == IntPtr.Zero)
                id_getAddresses_Ljava_lang_Class_ = JNIEnv.GetMethodID(class_ref, "getAddresses", "(Ljava/lang/Class;)Ljava/lang/Object;");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(p0);
            // Same pattern as FindAllProcs, but it calls getAddresses.
            Java.Lang.Object result = Java.Lang.Object.GetObject<Java.Lang.Object>(JNIEnv.CallObjectMethod(Handle, id_getAddresses_Ljava_lang_Class_, args), JniHandleOwnership.TransferLocalRef);
            GC.KeepAlive(p0);
            return result;
        }

        [Register("getConfig", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public unsafe string GetConfig(string p0)
        {
            if (id_getConfig_Ljava_lang_String_ == IntPtr.Zero)
                id_getConfig_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getConfig", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The return expression runs before the finally block, so the result string is
                // converted before the argument reference is deleted.
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getConfig_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("getFontList", "(Ljava/lang/String;)[Ljava/lang/String;", "")]
        public unsafe string[] GetFontList(string p0)
        {
            if (id_getFontList_Ljava_lang_String_ == IntPtr.Zero)
                id_getFontList_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "getFontList", "(Ljava/lang/String;)[Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The result is converted to string[] while native_p0 is still alive, and the
                // finally block then frees it.
                return (string[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_getFontList_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef, typeof(string));
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("getNetworkInfo", "()[Ljava/lang/String;", "")]
        public string[] GetNetworkInfo()
        {
            if (id_getNetworkInfo == IntPtr.Zero)
                id_getNetworkInfo = JNIEnv.GetMethodID(class_ref, "getNetworkInfo", "()[Ljava/lang/String;");
            // Takes no arguments, so it needs no argument buffer and no cleanup; only the returned
            // array reference is converted and released.
            return (string[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_getNetworkInfo), JniHandleOwnership.TransferLocalRef, typeof(string));
        }

        [Register("getRandomString", "(I)Ljava/lang/String;", "")]
        public unsafe string GetRandomString(int p0)
        {
            if (id_getRandomString_I == IntPtr.Zero)
                id_getRandomString_I = JNIEnv.GetMethodID(class_ref, "getRandomString", "(I)Ljava/lang/String;");
            JValue* args = stackalloc JValue[1];
            // The int is passed by value, so no local reference is created and no finally block is
            // needed.
            args[0] = new JValue(p0);
            return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getRandomString_I, args), JniHandleOwnership.TransferLocalRef);
        }

        [Register("hashFile", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public unsafe string HashFile(string p0)
        {
            if (id_hashFile_Ljava_lang_String_ == IntPtr.Zero)
                id_hashFile_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "hashFile", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_hashFile_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("init", "(ILjava/lang/String;I)Z", "")]
        public unsafe bool Init(int p0, string p1, int p2)
        {
            if (id_init_ILjava_lang_String_I == IntPtr.Zero)
                id_init_ILjava_lang_String_I = JNIEnv.GetMethodID(class_ref, "init", "(ILjava/lang/String;I)Z");
            // Of the three arguments, only the string p1 needs a local reference; p0 and p2 are
            // passed as plain JNI ints.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JValue* args = stackalloc JValue[3];
                args[0] = new JValue(p0);
                args[1] = new JValue(native_p1);
                args[2] = new JValue(p2);
                // CallBooleanMethod turns the Java boolean result into a managed bool.
                return JNIEnv.CallBooleanMethod(Handle, id_init_ILjava_lang_String_I, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        [Register("initPackageManager", "()V", "")]
        public void InitPackageManager()
        {
            if (id_initPackageManager == IntPtr.Zero)
                id_initPackageManager = JNIEnv.GetMethodID(class_ref, "initPackageManager", "()V");
            // A void Java method with no arguments, so it returns nothing and needs no cleanup.
            JNIEnv.CallVoidMethod(Handle, id_initPackageManager);
        }

        [Register("jniDetectedDebugStatus", "()I", "")]
        public int JniDetectedDebugStatus()
        {
            if (id_jniDetectedDebugStatus == IntPtr.Zero)
                id_jniDetectedDebugStatus = JNIEnv.GetMethodID(class_ref, "jniDetectedDebugStatus", "()I");
            // The Java int comes back unchanged, with no references created or released.
            return JNIEnv.CallIntMethod(Handle, id_jniDetectedDebugStatus);
        }

        [Register("md5", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public unsafe string Md5(string p0)
        {
            if (id_md5_Ljava_lang_String_ == IntPtr.Zero)
                id_md5_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "md5", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The argument string reference is freed in the finally block only after the
                // result string has been converted.
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_md5_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("setConfig", "(Ljava/lang/String;Ljava/lang/String;)I", "")]
        public unsafe int SetConfig(string p0, string p1)
        {
            if (id_setConfig_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_setConfig_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setConfig", "(Ljava/lang/String;Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JValue* args = stackalloc JValue[2];
                args[0] = new JValue(native_p0);
                args[1] = new JValue(native_p1);
                // Both string references stay valid for the whole call and are freed together in
                // the finally block.
                return JNIEnv.CallIntMethod(Handle, id_setConfig_Ljava_lang_String_Ljava_lang_String_, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        [Register("setInfoLogging", "(I)V", "")]
        public unsafe void SetInfoLogging(int p0)
        {
            if (id_setInfoLogging_I == IntPtr.Zero)
                id_setInfoLogging_I = JNIEnv.GetMethodID(class_ref, "setInfoLogging", "(I)V");
            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(p0);
            // The int is passed by value and nothing is returned, so no references need releasing.
            JNIEnv.CallVoidMethod(Handle, id_setInfoLogging_I, args);
        }

        [Register("sha1", "([B)Ljava/lang/String;", "")]
        public unsafe string Sha1(byte[] p0)
        {
            if (id_sha1_arrayB == IntPtr.Zero)
                id_sha1_arrayB = JNIEnv.GetMethodID(class_ref, "sha1", "([B)Ljava/lang/String;");
            // The managed bytes are copied into a new Java byte array, and the finally block
            // copies that array back into p0.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            string result;
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The Java string result is converted into a managed string before the finally
                // block copies the bytes back and deletes the array reference.
                result = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_sha1_arrayB, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            return result;
        }

        [Register("sha256", "([B)Ljava/lang/String;", "")]
        public unsafe string Sha256(byte[] p0)
        {
            if (id_sha256_arrayB == IntPtr.Zero)
                id_sha256_arrayB = JNIEnv.GetMethodID(class_ref, "sha256", "([B)Ljava/lang/String;");
            // Same handling as Sha1: the bytes are copied to Java and back, and the Java string
            // result is converted.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            string result;
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                result = JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_sha256_arrayB, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            return result;
        }

        [Register("sign", "([BLandroid/content/ContentResolver;)[B", "")]
        public unsafe byte[] Sign(byte[] p0, ContentResolver p1)
        {
            if (id_sign_arrayBLandroid_content_ContentResolver_ == IntPtr.Zero)
                id_sign_arrayBLandroid_content_ContentResolver_ = JNIEnv.GetMethodID(class_ref, "sign", "([BLandroid/content/ContentResolver;)[B");
            // Only the byte array gets a local reference; the ContentResolver is passed through
            // its handle.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            byte[] result;
            try
            {
                JValue* args = stackalloc JValue[2];
                args[0] = new JValue(native_p0);
                args[1] = new JValue(p1);
                // The signature returns "[B", so typeof(byte) makes GetArray build a managed
                // byte[] from the Java result.
                result = (byte[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_sign_arrayBLandroid_content_ContentResolver_, args), JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }
            GC.KeepAlive(p0);
            // Both wrappers are kept reachable until after the call, for the same reason as in
            // AttestStrongID.
            GC.KeepAlive(p1);
            return result;
        }

        [Register("urlEncode", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public unsafe string UrlEncode(string p0)
        {
            if (id_urlEncode_Ljava_lang_String_ == IntPtr.Zero)
                id_urlEncode_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "urlEncode", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The argument string reference is deleted only after the result has been turned
                // into a managed string.
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_urlEncode_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("validatePackage", "(Ljava/lang/String;)I", "")]
        public unsafe int ValidatePackage(string p0)
        {
            if (id_validatePackage_Ljava_lang_String_ == IntPtr.Zero)
                id_validatePackage_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "validatePackage", "(Ljava/lang/String;)I");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(native_p0);
                // The Java int result is returned directly, and the finally block still frees the
                // argument string reference.
                return JNIEnv.CallIntMethod(Handle, id_validatePackage_Ljava_lang_String_, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("waitUntilCancelled", "()I", "")]
        public int WaitUntilCancelled()
        {
            if (id_waitUntilCancelled == IntPtr.Zero)
                id_waitUntilCancelled = JNIEnv.GetMethodID(class_ref, "waitUntilCancelled", "()I");
            // A no-argument call that returns the Java int unchanged.
            return JNIEnv.CallIntMethod(Handle, id_waitUntilCancelled);
        }

        [Register("xor", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public unsafe string Xor(string p0, string p1)
        {
            if (id_xor_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_xor_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "xor", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
            // Both strings get local references that are freed together once the call returns or
            // throws.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JValue* args = stackalloc JValue[2];
                args[0] = new JValue(native_p0);
                args[1] = new JValue(native_p1);
                // The Java string result is converted while both argument references are still
                // alive.
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_xor_Ljava_lang_String_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }
    }
}
