// Stand-in for Java.Lang of Mono.Android (java.lang.Object and friends as managed peers): not the real library.
// A peer holds a global handle to its Java object (see JavaVM.cs); one peer per Java object, so
// GetObject<T> gives the same peer for every handle of the same object. A Java.Lang.Object made with the
// parameterless constructor is a Java object written in C# (an Android Callable Wrapper): its Java object
// is the peer itself, and Java's calls on it reach its [Register] connectors.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IDisposable
	{
		static IntPtr java_class_handle;
		IntPtr handle;

		public Object ()
		{
			SetHandle (JavaVM.NewRef (this), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass ("java/lang/Object", ref java_class_handle);

		protected virtual Type ThresholdType => typeof (Object);

		/// <summary>Takes the Java object behind value: keeps a global handle of its own and becomes that object's peer.</summary>
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return;
			lock (JavaVM.Sync) {
				object target = JavaVM.Target (value);
				if (target is JavaVM.PendingPeer)
					target = this;
				handle = JavaVM.NewRef (target);
				if (transfer != JniHandleOwnership.DoNotTransfer)
					JNIEnv.DeleteLocalRef (value);
				if (!JavaVM.Peers.ContainsKey (target))
					JavaVM.Peers[target] = this;
			}
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (JavaVM.Sync) {
				object target = JavaVM.Target (handle);
				if (JavaVM.Peers.TryGetValue (target, out var peer) && peer == this)
					JavaVM.Peers.Remove (target);
				JNIEnv.DeleteGlobalRef (handle);
				handle = IntPtr.Zero;
			}
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		/// <summary>The peer of the Java object behind handle: the existing one, or a new one of type (or its invoker) through its (IntPtr, JniHandleOwnership) constructor.</summary>
		internal static IJavaObject GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (JavaVM.Sync) {
				object target = JavaVM.Target (handle);
				if (JavaVM.Peers.TryGetValue (target, out var peer) && type.IsInstanceOfType (peer)) {
					if (transfer != JniHandleOwnership.DoNotTransfer)
						JNIEnv.DeleteLocalRef (handle);
					return peer;
				}
				var peerType = PeerType (type);
				return (IJavaObject) Activator.CreateInstance (peerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
						null, new object[] { handle, transfer }, null);
			}
		}

		static Type PeerType (Type type)
		{
			if (type.IsInterface) {
				// The third Register argument names the invoker: "Namespace.Outer/InterfaceInvoker".
				var register = type.GetCustomAttribute<RegisterAttribute> (false);
				return type.Assembly.GetType (register.Connector.Replace ('/', '+'), true);
			}
			if (type.IsAbstract)
				return type.Assembly.GetType (type.FullName + "Invoker", true);
			return type;
		}
	}

	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public partial class Enum : Object
	{
		protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed partial class Class : Object
	{
		internal Class (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/Float", DoNotGenerateAcw = true)]
	public sealed partial class Float : Object
	{
		internal Float (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
	public partial interface IRunnable : IJavaObject
	{
		[Register ("run", "()V", "GetRunHandler:Java.Lang.IRunnableInvoker, Mono.Android")]
		void Run ();
	}

	internal sealed class IRunnableInvoker : Object, IRunnable
	{
		static IntPtr id_run;

		public IRunnableInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		static Delegate GetRunHandler () => (Action<IntPtr, IntPtr>) n_Run;

		static void n_Run (IntPtr jnienv, IntPtr native__this) => GetObject<IRunnable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Run ();

		public void Run ()
		{
			if (id_run == IntPtr.Zero)
				id_run = JNIEnv.GetMethodID (ThresholdClass, "run", "()V");
			JNIEnv.CallVoidMethod (Handle, id_run);
		}
	}
}
