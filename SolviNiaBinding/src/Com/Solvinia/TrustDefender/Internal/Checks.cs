/*
 * Exposes the Java class com/solvinia/TrustDefender/internal/A and its nested classes to managed
 * code as wrappers around Java objects that already exist, and no Java callable wrapper is
 * generated for them. Each type finds its Java class by JNI name on first use and keeps the handle
 * in its own static field. Each type also reports that class and its own managed type, so the
 * runtime can tell the wrapper from a subclass. Only Initializer, Validator and Network have
 * callable members: parameterless static Java methods that return boolean, each of which looks up
 * and caches its method ID on the first call before invoking it. The other types only wrap a
 * handle that the runtime passes in.
 */
using System;
using Java.Interop;
using Android.App;
using Android.Runtime;

namespace Com.Solvinia.TrustDefender.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A']"
	[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A", DoNotGenerateAcw=true)]
	public class Checks : global::Java.Lang.Object {

		/// <summary>
		/// JNI reference to Java class A. It is zero until class_ref first runs; then FindClass
		/// stores the handle here, and later reads skip the lookup.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// JNI class names use slashes in place of dots. Every wrapper in this file looks
				// up its class this way, lazily, on first use.
				return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java.Lang.Object base reads this handle, together with ThresholdType, to tell a
		/// plain Checks wrapper from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Checks); }
		}

		/// <summary>
		/// Wraps an existing Java A object. transfer decides whether this wrapper takes over the
		/// given JNI reference (TransferLocalRef adopts a local reference) or leaves it with the
		/// caller (DoNotTransfer). Because it is protected, only subclasses and the runtime reach
		/// it, the runtime doing so when it wraps a Java A instance.
		/// </summary>
		protected Checks (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.B']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$B", DoNotGenerateAcw=true)]
		public sealed class Probe : global::Java.Lang.Object {

			/// <summary>
			/// Probe's own cache. The new modifier hides the outer field, so A and A$B each keep a
			/// separate class reference.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					// A nested Java class's JNI name joins the outer and inner names with '$', so
					// this looks up A$B.
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$B", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Probe); }
			}

			/// <summary>
			/// Internal, so code outside this assembly cannot construct a Probe. Instances come
			/// from the runtime wrapping Java A$B objects, or from this assembly.
			/// </summary>
			internal Probe (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.C']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$C", DoNotGenerateAcw=true)]
		public sealed class Collector : global::Java.Lang.Object {

			/// <summary>
			/// Cache for A$C, separate from every other wrapper's handle.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$C", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Collector); }
			}

			/// <summary>
			/// Same rule as Probe: only the runtime or this assembly can attach a Collector to a
			/// Java A$C reference.
			/// </summary>
			internal Collector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.D']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$D", DoNotGenerateAcw=true)]
		public sealed class Detector : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$D, set by the first read of class_ref below.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$D", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Detector); }
			}

			internal Detector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.E']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$E", DoNotGenerateAcw=true)]
		public sealed class Emitter : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$E. Like its siblings, it stays zero if class_ref is never read.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$E", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Emitter); }
			}

			internal Emitter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.I']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$I", DoNotGenerateAcw=true)]
		public sealed class Inspector : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$I, the outer class of InspectorLoader. The two caches are independent.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$I", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Inspector); }
			}

			internal Inspector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.I.L']"
			[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$I$L", DoNotGenerateAcw=true)]
			public sealed class InspectorLoader : global::Java.Lang.Object {

				/// <summary>
				/// InspectorLoader's own cache. Its Java class sits two levels deep, so the name
				/// below chains two '$' separators: A$I$L.
				/// </summary>
				internal new static IntPtr java_class_handle;
				internal static IntPtr class_ref {
					get {
						return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$I$L", ref java_class_handle);
					}
				}

				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				protected override global::System.Type ThresholdType {
					get { return typeof (InspectorLoader); }
				}

				internal InspectorLoader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.J']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$J", DoNotGenerateAcw=true)]
		public sealed class Initializer : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$J, used by New both to look up its static method and to call it.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$J", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Initializer); }
			}

			internal Initializer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached ID of the static Java method new with signature ()Z; zero means it has not
			/// been looked up yet. A method ID stays valid while its class is loaded, so one lookup
			/// serves all later calls.
			/// </summary>
			static IntPtr id_new;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.J']/method[@name='new' and count(parameter)=0]"
			[Register ("new", "()Z", "")]
			public static unsafe bool New ()
			{
				// The lookup reads class_ref first, so the first call to New may also be the one
				// that finds the class. A wrong name or signature fails here, on first call, not
				// at startup.
				if (id_new == IntPtr.Zero)
					id_new = JNIEnv.GetStaticMethodID (class_ref, "new", "()Z");
				try {
					// Calls the no-argument static method and returns its JNI boolean as a bool. A
					// Java exception thrown by the method is raised as a managed exception.
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_new);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.K']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$K", DoNotGenerateAcw=true)]
		public sealed class Validator : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$K, used by Verify for both the method lookup and the call.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$K", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Validator); }
			}

			internal Validator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// ID of the Java method named int. The lookup never uses the managed name Verify, so
			/// the name and the ()Z signature below must match the Java side.
			/// </summary>
			static IntPtr id_verify;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.K']/method[@name='int' and count(parameter)=0]"
			[Register ("int", "()Z", "")]
			public static unsafe bool Verify ()
			{
				if (id_verify == IntPtr.Zero)
					id_verify = JNIEnv.GetStaticMethodID (class_ref, "int", "()Z");
				try {
					// Runs A$K.int() statically; the result comes straight from the Java return
					// value.
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_verify);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.L']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$L", DoNotGenerateAcw=true)]
		public sealed class Loader : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$L. Loader exposes no members, so in this file class_ref is read only
			/// through ThresholdClass.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$L", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Loader); }
			}

			internal Loader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.N']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$N", DoNotGenerateAcw=true)]
		public sealed class Network : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$N, read by all three static methods below.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$N", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Network); }
			}

			internal Network (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Each Network method keeps its own ID field. If they shared one, later calls would
			/// reach whichever method was looked up first.
			/// </summary>
			static IntPtr id_execute;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.N']/method[@name='do' and count(parameter)=0]"
			[Register ("do", "()Z", "")]
			public static unsafe bool Execute ()
			{
				// The Java name is do, with signature ()Z; the managed name Execute is never sent
				// to Java.
				if (id_execute == IntPtr.Zero)
					id_execute = JNIEnv.GetStaticMethodID (class_ref, "do", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_execute);
				} finally {
				}
			}

			/// <summary>
			/// ID for the Java method for, looked up independently of Execute and New.
			/// </summary>
			static IntPtr id_iterate;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.N']/method[@name='for' and count(parameter)=0]"
			[Register ("for", "()Z", "")]
			public static unsafe bool Iterate ()
			{
				if (id_iterate == IntPtr.Zero)
					id_iterate = JNIEnv.GetStaticMethodID (class_ref, "for", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_iterate);
				} finally {
				}
			}

			/// <summary>
			/// Network's own ID for new()Z. It is separate from Initializer.id_new because a method
			/// ID belongs to one class: A$N here, A$J there.
			/// </summary>
			static IntPtr id_new;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.N']/method[@name='new' and count(parameter)=0]"
			[Register ("new", "()Z", "")]
			public static unsafe bool New ()
			{
				if (id_new == IntPtr.Zero)
					id_new = JNIEnv.GetStaticMethodID (class_ref, "new", "()Z");
				try {
					// Same call pattern as Execute and Iterate; only the cached ID differs.
					return JNIEnv.CallStaticBooleanMethod  (class_ref, id_new);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.O']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$O", DoNotGenerateAcw=true)]
		public sealed class Observer : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$O, filled on the first read of class_ref, which in this file happens
			/// only through ThresholdClass.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$O", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Observer); }
			}

			internal Observer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.S']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$S", DoNotGenerateAcw=true)]
		public sealed class Scanner : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$S; zero until the first lookup.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$S", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Scanner); }
			}

			internal Scanner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.T']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$T", DoNotGenerateAcw=true)]
		public sealed class Tracker : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$T, kept apart from the other nested wrappers by the new modifier.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$T", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Tracker); }
			}

			internal Tracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.W']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$W", DoNotGenerateAcw=true)]
		public sealed class Watcher : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$W, cached after one FindClass.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$W", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Watcher); }
			}

			internal Watcher (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.Y']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$Y", DoNotGenerateAcw=true)]
		public sealed class Yielder : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$Y, looked up lazily like its siblings.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$Y", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Yielder); }
			}

			internal Yielder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solvinia.TrustDefender.internal']/class[@name='A.Z']"
		[global::Android.Runtime.Register ("com/solvinia/TrustDefender/internal/A$Z", DoNotGenerateAcw=true)]
		public sealed class Zeroizer : global::Java.Lang.Object {

			/// <summary>
			/// Handle for A$Z, the last nested class wrapped here.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/solvinia/TrustDefender/internal/A$Z", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Zeroizer); }
			}

			/// <summary>
			/// As with the other nested wrappers, only the runtime or this assembly can attach a
			/// Zeroizer to a Java A$Z reference, and transfer decides who releases it.
			/// </summary>
			internal Zeroizer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}
	}
}
