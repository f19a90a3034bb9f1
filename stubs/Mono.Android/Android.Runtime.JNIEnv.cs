// Stand-in for the Android Java runtime's JNI layer (Mono.Android, Android.Runtime.JNIEnv): not the real library.
// There is no JVM here. "Java objects" are plain .NET objects kept in a handle table (JavaVM.cs):
// a handle (IntPtr) names one table entry; NewGlobalRef gives a new handle to the same object,
// DeleteLocalRef/DeleteGlobalRef drop a handle. Strings are System.String, arrays are .NET arrays, a Java
// class is a JavaVM.ClassRecord. Method and field IDs name (class, name, signature).
// Calls and field reads on classes that a Java library stand-in registers (Java.Interop.JavaClassImplementation) go to it;
// calls on a managed peer (a Java.Lang.Object subclass written in C#) go to its [Register] connector, as
// Java calling into an Android Callable Wrapper would; calls on any other class return defaults (0, false, null).
// No library stand-in keeps fields that Java code sets: SetField drops the value.
// Only the members the binding (SolviNiaBinding) calls are here; JValue carries the argument types its signatures
// use (boolean, int, long, double, object).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	public static unsafe class JNIEnv
	{
		public static IntPtr FindClass (string classname)
		{
			return JavaVM.NewRef (JavaVM.GetClass (classname));
		}

		public static IntPtr FindClass (string className, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle != IntPtr.Zero)
				return cachedJniClassHandle;
			IntPtr local = FindClass (className);
			cachedJniClassHandle = NewGlobalRef (local);
			DeleteLocalRef (local);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => JavaVM.MemberId (kls, name, signature, false);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => JavaVM.MemberId (kls, name, signature, true);
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => JavaVM.MemberId (kls, name, signature, false);
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => JavaVM.MemberId (kls, name, signature, true);

		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => JavaVM.NewRef (JavaVM.GetField (jobject, jfieldID));
		public static int GetIntField (IntPtr jobject, IntPtr jfieldID) => Convert.ToInt32 (JavaVM.GetField (jobject, jfieldID) ?? 0);
		public static long GetLongField (IntPtr jobject, IntPtr jfieldID) => Convert.ToInt64 (JavaVM.GetField (jobject, jfieldID) ?? 0L);
		public static bool GetBooleanField (IntPtr jobject, IntPtr jfieldID) => Convert.ToBoolean (JavaVM.GetField (jobject, jfieldID) ?? false);
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => JavaVM.NewRef (JavaVM.GetField (jclass, jfieldID));

		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val) { }
		public static void SetField (IntPtr jobject, IntPtr jfieldID, int val) { }
		public static void SetField (IntPtr jobject, IntPtr jfieldID, long val) { }
		public static void SetField (IntPtr jobject, IntPtr jfieldID, bool val) { }

		public static IntPtr NewString (string text) => JavaVM.NewRef (text);

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var s = (string) JavaVM.Target (value);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (value);
			return s;
		}

		public static IntPtr NewGlobalRef (IntPtr jobject) => JavaVM.NewRef (JavaVM.Target (jobject));
		public static void DeleteLocalRef (IntPtr jobject) => JavaVM.DeleteRef (jobject);
		public static void DeleteGlobalRef (IntPtr jobject) => JavaVM.DeleteRef (jobject);

		public static IntPtr GetObjectClass (IntPtr jobject) => JavaVM.NewRef (JavaVM.GetClass (JavaVM.ClassNameOf (JavaVM.Target (jobject))));

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			var cls = (JavaVM.ClassRecord) JavaVM.Target (clazz);
			return JavaVM.IsInstanceOf (JavaVM.Target (obj), cls.Name);
		}

		public static string GetClassNameFromInstance (IntPtr jobject) => JavaVM.ClassNameOf (JavaVM.Target (jobject)).Replace ('/', '.');

		public static string GetJniName (Type type) => JavaVM.JniNameOf (type);

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : JavaVM.NewRef (JavaVM.Target (value.Handle));

		// Calls: the method ID says which class, name and signature; the arguments are read after it.
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => JavaVM.NewRef (JavaVM.Call (jobject, jmethod, null));
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaVM.NewRef (JavaVM.Call (jobject, jmethod, parms));
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => JavaVM.NewRef (JavaVM.Call (jobject, jmethod, null));
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => JavaVM.NewRef (JavaVM.Call (jobject, jmethod, parms));
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod) => JavaVM.NewRef (JavaVM.Call (jclass, jmethod, null));
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => JavaVM.NewRef (JavaVM.Call (jclass, jmethod, parms));
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod) => Convert.ToBoolean (JavaVM.Call (jclass, jmethod, null) ?? false);
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToBoolean (JavaVM.Call (jclass, jmethod, parms) ?? false);
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToBoolean (JavaVM.Call (jobject, jmethod, parms) ?? false);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => Convert.ToInt32 (JavaVM.Call (jobject, jmethod, null) ?? 0);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToInt32 (JavaVM.Call (jobject, jmethod, parms) ?? 0);
		public static long CallLongMethod (IntPtr jobject, IntPtr jmethod) => Convert.ToInt64 (JavaVM.Call (jobject, jmethod, null) ?? 0L);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => JavaVM.Call (jobject, jmethod, null);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaVM.Call (jobject, jmethod, parms);

		// Object creation: StartCreateInstance makes the Java object (running its constructor), so the
		// peer can take the handle at once; FinishCreateInstance has nothing left to do.
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue[] constructorParameters)
		{
			fixed (JValue* p = constructorParameters)
				return StartCreateInstance (type, jniCtorSignature, p);
		}

		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* constructorParameters)
		{
			// A managed subclass of a bound class: its Java object is the managed peer itself (see
			// Java.Lang.Object.SetHandle), so only a placeholder is made here.
			return JavaVM.NewRef (new JavaVM.PendingPeer (type));
		}

		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
		{
			fixed (JValue* p = constructorParameters)
				return StartCreateInstance (jclass, constructorId, p);
		}

		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
		{
			return JavaVM.NewRef (JavaVM.NewInstance (jclass, constructorId, constructorParameters));
		}

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) { }
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }

		// Arrays: a Java array is a .NET array in the table; reference elements are Java objects.
		public static IntPtr NewArray (string[] array) => array == null ? IntPtr.Zero : JavaVM.NewRef ((string[]) array.Clone ());
		public static IntPtr NewArray (short[] array) => array == null ? IntPtr.Zero : JavaVM.NewRef ((short[]) array.Clone ());
		public static IntPtr NewArray (byte[] array) => array == null ? IntPtr.Zero : JavaVM.NewRef ((byte[]) array.Clone ());

		public static void CopyArray (IntPtr src, string[] dest) => Array.Copy ((Array) JavaVM.Target (src), dest, dest.Length);
		public static void CopyArray (IntPtr src, short[] dest) => Array.Copy ((Array) JavaVM.Target (src), dest, dest.Length);
		public static void CopyArray (IntPtr src, byte[] dest) => Array.Copy ((Array) JavaVM.Target (src), dest, dest.Length);

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var source = (Array) JavaVM.Target (array_ptr);
			var result = Array.CreateInstance (element_type, source.Length);
			for (int i = 0; i < source.Length; i++)
				result.SetValue (JavaVM.ToManaged (source.GetValue (i), element_type), i);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (array_ptr);
			return result;
		}
	}

	/// <summary>One JNI argument: the same 8 bytes read as the type the signature says.</summary>
	[System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct JValue
	{
		[System.Runtime.InteropServices.FieldOffset (0)] internal bool z;
		[System.Runtime.InteropServices.FieldOffset (0)] internal int i;
		[System.Runtime.InteropServices.FieldOffset (0)] internal long j;
		[System.Runtime.InteropServices.FieldOffset (0)] internal double d;
		[System.Runtime.InteropServices.FieldOffset (0)] internal IntPtr l;

		public JValue (bool value) : this () { z = value; }
		public JValue (int value) : this () { i = value; }
		public JValue (long value) : this () { j = value; }
		public JValue (double value) : this () { d = value; }
		public JValue (IntPtr value) : this () { l = value; }
		public JValue (IJavaObject value) : this () { l = value == null ? IntPtr.Zero : value.Handle; }
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
		{
			Name = name;
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public static class JNINativeWrapper
	{
		// The real wrapper adds exception marshalling around the callback; here Java's calls are
		// managed calls already, so the delegate is used as it is.
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class ResourceIdManager
	{
		// Library resource ids are fixed at compile time here; there is nothing to update.
		public static void UpdateIdValues () { }
	}

	// Java collections: a java.util.List is a List<object> of Java objects, a Map a Dictionary<object, object>.
	public class JavaList
	{
		public static IList FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var list = new List<object> ();
			foreach (var item in (IEnumerable) JavaVM.Target (handle))
				list.Add (JavaVM.ToManaged (item, typeof (object)));
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
			return list;
		}

		public static IntPtr ToLocalJniHandle (IList items)
		{
			if (items == null)
				return IntPtr.Zero;
			var list = new List<object> ();
			foreach (var item in items)
				list.Add (JavaVM.ToJava (item));
			return JavaVM.NewRef (list);
		}
	}

	public class JavaList<T>
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var list = new List<T> ();
			foreach (var item in (IEnumerable) JavaVM.Target (handle))
				list.Add ((T) JavaVM.ToManaged (item, typeof (T)));
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
			return list;
		}

		public static IntPtr ToLocalJniHandle (IList<T> items) => JavaList.ToLocalJniHandle ((IList) (items == null ? null : new List<T> (items)));
	}

	public class JavaArray<T>
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => (T[]) JNIEnv.GetArray (handle, transfer, typeof (T));

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			var array = new object[items.Count];
			for (int i = 0; i < array.Length; i++)
				array[i] = JavaVM.ToJava (items[i]);
			return JavaVM.NewRef (array);
		}
	}

	public class JavaDictionary
	{
		public static IDictionary FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var dictionary = new Dictionary<object, object> ();
			foreach (DictionaryEntry entry in (IDictionary) JavaVM.Target (handle))
				dictionary[JavaVM.ToManaged (entry.Key, typeof (object))] = JavaVM.ToManaged (entry.Value, typeof (object));
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
			return dictionary;
		}

		public static IntPtr ToLocalJniHandle (IDictionary items)
		{
			if (items == null)
				return IntPtr.Zero;
			var map = new Dictionary<object, object> ();
			foreach (DictionaryEntry entry in items)
				map[JavaVM.ToJava (entry.Key)] = JavaVM.ToJava (entry.Value);
			return JavaVM.NewRef (map);
		}
	}
}
