/*
 * Exposes a Java class to managed code through JNI. It offers a no-argument constructor that
 * creates the Java object, a static Executor property read from the Java static field "new", and
 * an instance method Process that calls the Java method "if". A nested wrapper forwards
 * Runnable.run. Every member looks up its JNI class, field or method ID the first time it is used
 * and caches it in a static field, so later calls skip the lookup.
 */
using Android.Runtime;
using System;

namespace Com.Solvinia.TrustDefender.Internal
{
	/// <summary>
	/// DoNotGenerateAcw stops the build from generating a Java-side wrapper class, so the named
	/// Java class must already exist in the bound library.
	/// </summary>
	[Register("com/solvinia/TrustDefender/internal/EF", DoNotGenerateAcw=true)]
	public class ExecutorHolder : global::Java.Lang.Object
	{

		/// <summary>
		/// Cached ID of the Java static field "new". Zero means it has not been looked up yet.
		/// </summary>
		static IntPtr new_jfieldId;

		[Register (".ctor", "()V", "")]
		public ExecutorHolder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means this wrapper is being built around an existing Java instance,
			// so no new Java object may be created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass gets its Java object from its own registered Java type, so that
			// type must also have a "()V" constructor.
			if (GetType () != typeof (ExecutorHolder)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}
			// Plain ExecutorHolder path: allocate through the cached constructor ID of the bound
			// class, then run that constructor in FinishCreateInstance.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Wraps a nested Java class that implements Runnable. It has no public constructor, so
		/// instances only come from Java objects passed back to managed code.
		/// </summary>
		[Register("com/solvinia/TrustDefender/internal/EF$I", DoNotGenerateAcw=true)]
		public sealed class RunnableTask : global::Java.Lang.Object, global::Java.Lang.IRunnable
		{
			static IntPtr id_run;
			internal new static IntPtr java_class_handle;

			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/EF$I", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (RunnableTask); }
			}

			internal RunnableTask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			[Register ("run", "()V", "")]
			public void Run ()
			{
				// The run ID is looked up on the nested class, not on the outer one.
				if (id_run == IntPtr.Zero)
					id_run = JNIEnv.GetMethodID (class_ref, "run", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_run);
			}
		}


		[Register ("new", "Ljava/util/concurrent/Executor;", "")]
		public static global::Java.Util.Concurrent.IExecutor Executor {
			get {
				// Each read fetches the field again, so a value changed on the Java side shows up
				// on the next read. A null field yields null.
				if (new_jfieldId == IntPtr.Zero)
					new_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "new", "Ljava/util/concurrent/Executor;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, new_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_if;
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class on first access and keeps its handle in java_class_handle. Every
		/// ID lookup in this class depends on it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/EF", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ExecutorHolder); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object. The transfer argument says whether
		/// the wrapper takes over the given reference.
		/// </summary>
		protected ExecutorHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;

		[Register ("if", "()V", "")]
		public void Process ()
		{
			if (id_if == IntPtr.Zero)
				id_if = JNIEnv.GetMethodID (class_ref, "if", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_if);
		}
	}
}
