// Stand-in for the Java VM behind Mono.Android's JNI layer: not the real library, and no JVM.
// The handle table, class/member ids, the managed-peer map (one peer per Java object) and the dispatch of
// calls: to a registered Java library stand-in (Java.Interop.JavaClassImplementation), to a managed peer's
// [Register] connector (Java calling C#), else a default result.
// Java libraries are found as a binding carries them: a binding assembly names its Java library's stand-in
// assembly with [assembly: Java.Interop.JavaLibrary("AssemblyName")]; on the first lookup of a class it does
// not know yet, the VM loads the named assemblies of all loaded assemblies and registers every public
// non-abstract JavaClassImplementation subclass in them (parameterless constructor).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	internal static unsafe class JavaVM
	{
		internal static readonly object Sync = new object ();

		internal sealed class ClassRecord
		{
			public string Name;
			public Java.Interop.JavaClassImplementation Implementation;
		}

		internal sealed class MemberRecord
		{
			public ClassRecord Class;
			public string Name;
			public string Signature;
			public bool IsStatic;
		}

		/// <summary>The Java object of a managed subclass before its peer takes it (StartCreateInstance(Type, ...)).</summary>
		internal sealed class PendingPeer
		{
			public readonly Type Type;
			public PendingPeer (Type type) { Type = type; }
		}

		/// <summary>An object of a class that no library stand-in implements.</summary>
		internal sealed class PlainJavaObject
		{
			public readonly ClassRecord Class;
			public PlainJavaObject (ClassRecord cls) { Class = cls; }
		}

		static readonly Dictionary<long, object> refs = new Dictionary<long, object> ();
		static long nextRef = 0x10000;
		static readonly Dictionary<string, ClassRecord> classes = new Dictionary<string, ClassRecord> ();
		static readonly List<MemberRecord> members = new List<MemberRecord> ();
		static readonly Dictionary<(string, string, string, bool), int> memberIds = new Dictionary<(string, string, string, bool), int> ();
		static readonly Dictionary<string, Java.Interop.JavaClassImplementation> implementations = new Dictionary<string, Java.Interop.JavaClassImplementation> ();
		static readonly HashSet<Assembly> scannedAssemblies = new HashSet<Assembly> ();
		static readonly HashSet<string> loadedLibraries = new HashSet<string> ();
		internal static readonly Dictionary<object, Java.Lang.Object> Peers = new Dictionary<object, Java.Lang.Object> (ReferenceEqualityComparer.Instance);

		/// <summary>
		/// Each call hands out a fresh number, even for an object that already has one, and local
		/// and global handles share this one table: unlike JNI, no local handle is freed when a
		/// call returns, and only DeleteRef frees one.
		/// </summary>
		internal static IntPtr NewRef (object target)
		{
			if (target == null)
				return IntPtr.Zero;
			lock (Sync) {
				long h = ++nextRef;
				refs[h] = target;
				return new IntPtr (h);
			}
		}

		internal static object Target (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (Sync) {
				if (refs.TryGetValue (handle.ToInt64 (), out var target))
					return target;
			}
			// A deleted or unknown handle throws here, where JNI's behavior is undefined.
			throw new InvalidOperationException ($"JNI: invalid or deleted reference 0x{handle.ToInt64 ():x}.");
		}

		internal static void DeleteRef (IntPtr handle)
		{
			lock (Sync)
				refs.Remove (handle.ToInt64 ());
		}

		/// <summary>
		/// Any name gets a record, with or without an implementation, so unlike JNI's FindClass an
		/// unknown class never raises NoClassDefFoundError.
		/// </summary>
		internal static ClassRecord GetClass (string name)
		{
			lock (Sync) {
				if (!classes.TryGetValue (name, out var cls)) {
					cls = new ClassRecord { Name = name, Implementation = FindImplementation (name) };
					classes[name] = cls;
				}
				return cls;
			}
		}

		static Java.Interop.JavaClassImplementation FindImplementation (string name)
		{
			if (!implementations.TryGetValue (name, out var impl)) {
				LoadLibraries ();
				implementations.TryGetValue (name, out impl);
			}
			return impl;
		}

		static void LoadLibraries ()
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
				if (!scannedAssemblies.Add (assembly))
					continue;
				foreach (var library in assembly.GetCustomAttributes<Java.Interop.JavaLibraryAttribute> ()) {
					if (!loadedLibraries.Add (library.AssemblyName))
						continue;
					var libraryAssembly = Assembly.Load (new AssemblyName (library.AssemblyName));
					foreach (var type in libraryAssembly.GetExportedTypes ()) {
						if (type.IsAbstract || !typeof (Java.Interop.JavaClassImplementation).IsAssignableFrom (type))
							continue;
						var impl = (Java.Interop.JavaClassImplementation) Activator.CreateInstance (type);
						implementations[impl.JniName] = impl;
						if (classes.TryGetValue (impl.JniName, out var cls))
							cls.Implementation = impl;
					}
				}
			}
		}

		static Java.Interop.JavaClassImplementation ImplementationOf (object target)
		{
			if (target == null)
				return null;
			lock (Sync) {
				var type = target.GetType ();
				foreach (var impl in implementations.Values)
					if (impl.InstanceType != null && impl.InstanceType.IsAssignableFrom (type))
						return impl;
			}
			return null;
		}

		/// <summary>
		/// Any name and signature get an id (its 1-based position in members) with no check that
		/// the member exists, where JNI's GetMethodID raises NoSuchMethodError.
		/// </summary>
		internal static IntPtr MemberId (IntPtr kls, string name, string signature, bool isStatic)
		{
			var cls = (ClassRecord) Target (kls);
			lock (Sync) {
				var key = (cls.Name, name, signature, isStatic);
				if (!memberIds.TryGetValue (key, out int id)) {
					members.Add (new MemberRecord { Class = cls, Name = name, Signature = signature, IsStatic = isStatic });
					id = members.Count;
					memberIds[key] = id;
				}
				return new IntPtr (id);
			}
		}

		static MemberRecord Member (IntPtr id)
		{
			lock (Sync)
				return members[id.ToInt32 () - 1];
		}

		internal static string ClassNameOf (object target)
		{
			switch (target) {
			case null: return null;
			case string _: return "java/lang/String";
			case ClassRecord _: return "java/lang/Class";
			case PendingPeer p: return JniNameOf (p.Type);
			case PlainJavaObject o: return o.Class.Name;
			case Java.Lang.Object peer: return JniNameOf (peer.GetType ());
			}
			var impl = ImplementationOf (target);
			if (impl != null)
				return impl.JniName;
			return target is Array ? "[Ljava/lang/Object;" : "java/lang/Object";
		}

		internal static string JniNameOf (Type type)
		{
			var register = type.GetCustomAttribute<RegisterAttribute> (false);
			if (register != null)
				return register.Name;
			// A managed subclass gets a generated Java class named after its namespace and type.
			return (type.Namespace ?? "").ToLowerInvariant ().Replace ('.', '/') + "/" + type.Name;
		}

		internal static bool IsInstanceOf (object target, string className)
		{
			if (target == null)
				return false;
			// Beyond the exact class and java/lang/Object, only the Register names of a managed
			// peer's types and interfaces are checked, not the superclasses of library or plain
			// Java objects as JNI's IsInstanceOf does.
			if (className == "java/lang/Object" || ClassNameOf (target) == className)
				return true;
			if (target is Java.Lang.Object peer) {
				for (var t = peer.GetType (); t != null; t = t.BaseType)
					if (t.GetCustomAttribute<RegisterAttribute> (false)?.Name == className)
						return true;
				return peer.GetType ().GetInterfaces ().Any (i => i.GetCustomAttribute<RegisterAttribute> (false)?.Name == className);
			}
			return false;
		}

		static object[] ReadArgs (string signature, JValue* parms)
		{
			var types = ParameterTypes (signature);
			var args = new object[types.Count];
			if (parms == null)
				return args;
			for (int i = 0; i < args.Length; i++) {
				// Only Z, I, J and D are read as primitives; every other code, B, C, S and F
				// included, is read as an object handle.
				switch (types[i][0]) {
				case 'Z': args[i] = parms[i].z; break;
				case 'I': args[i] = parms[i].i; break;
				case 'J': args[i] = parms[i].j; break;
				case 'D': args[i] = parms[i].d; break;
				default: args[i] = Target (parms[i].l); break;
				}
			}
			return args;
		}

		internal static List<string> ParameterTypes (string signature)
		{
			var result = new List<string> ();
			int i = signature.IndexOf ('(') + 1;
			int end = signature.IndexOf (')');
			while (i < end) {
				int start = i;
				while (signature[i] == '[')
					i++;
				if (signature[i] == 'L')
					i = signature.IndexOf (';', i);
				i++;
				result.Add (signature.Substring (start, i - start));
			}
			return result;
		}

		internal static object Call (IntPtr self, IntPtr methodId, JValue* parms)
		{
			var m = Member (methodId);
			object target = m.IsStatic ? null : Target (self);
			return Invoke (target, m.Class, m.Name, m.Signature, ReadArgs (m.Signature, parms));
		}

		/// <summary>Java's side of a call: to a library stand-in, to a managed peer's connector, or a default.</summary>
		internal static object Invoke (object target, ClassRecord cls, string name, string signature, object[] args)
		{
			var impl = ImplementationOf (target) ?? cls?.Implementation;
			if (impl != null)
				return impl.Invoke (target, name, signature, args);
			if (target is Java.Lang.Object peer)
				return CallManaged (peer, name, signature, args);
			return null;
		}

		internal static object InvokeOn (object target, string name, string signature, object[] args)
		{
			return Invoke (target, GetClass (ClassNameOf (target)), name, signature, args ?? Array.Empty<object> ());
		}

		static object CallManaged (Java.Lang.Object peer, string name, string signature, object[] args)
		{
			var candidates = new List<Type> ();
			for (var t = peer.GetType (); t != null; t = t.BaseType)
				candidates.Add (t);
			candidates.AddRange (peer.GetType ().GetInterfaces ());
			foreach (var type in candidates) {
				foreach (var method in type.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					var register = method.GetCustomAttribute<RegisterAttribute> (false);
					if (register == null || register.Name != name || register.Signature != signature || string.IsNullOrEmpty (register.Connector))
						continue;
					return CallConnector (type, register.Connector, peer, signature, args);
				}
			}
			return null;
		}

		static object CallConnector (Type declaringType, string connector, Java.Lang.Object peer, string signature, object[] args)
		{
			// "GetXHandler" names a static method of the declaring type; "GetXHandler:Type, Assembly" one of another type.
			string handlerName = connector;
			Type handlerType = declaringType;
			int colon = connector.IndexOf (':');
			if (colon >= 0) {
				handlerName = connector.Substring (0, colon);
				handlerType = Type.GetType (connector.Substring (colon + 1).Replace ('/', '+'), true);
			}
			var handler = (Delegate) handlerType.GetMethod (handlerName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke (null, null);
			var parameters = handler.Method.GetParameters ();
			var callArgs = new object[parameters.Length];
			var localRefs = new List<IntPtr> ();
			// The JNIEnv argument is always IntPtr.Zero here, where JNI passes a live environment
			// pointer.
			callArgs[0] = IntPtr.Zero;
			callArgs[1] = NewRef (peer);
			localRefs.Add ((IntPtr) callArgs[1]);
			for (int i = 0; i < args.Length; i++) {
				var parameterType = parameters[i + 2].ParameterType;
				if (parameterType == typeof (IntPtr)) {
					var h = NewRef (args[i]);
					localRefs.Add (h);
					callArgs[i + 2] = h;
				} else
					callArgs[i + 2] = Convert.ChangeType (args[i], parameterType);
			}
			try {
				object result = handler.DynamicInvoke (callArgs);
				string returnType = signature.Substring (signature.IndexOf (')') + 1);
				if (result is IntPtr r && (returnType[0] == 'L' || returnType[0] == '[')) {
					var value = Target (r);
					DeleteRef (r);
					return value;
				}
				return result;
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			} finally {
				foreach (var h in localRefs)
					DeleteRef (h);
			}
		}

		internal static object NewInstance (IntPtr jclass, IntPtr constructorId, JValue* parms)
		{
			var cls = (ClassRecord) Target (jclass);
			var m = Member (constructorId);
			if (cls.Implementation == null)
				return new PlainJavaObject (cls);
			return cls.Implementation.NewInstance (m.Signature, ReadArgs (m.Signature, parms));
		}

		internal static object GetField (IntPtr self, IntPtr fieldId)
		{
			var m = Member (fieldId);
			object target = m.IsStatic ? null : Target (self);
			var impl = ImplementationOf (target) ?? m.Class.Implementation;
			return impl?.GetField (target, m.Name, m.Signature);
		}

		/// <summary>A Java value as the managed type asks: strings and primitives as they are, Java objects as their peers.</summary>
		internal static object ToManaged (object javaValue, Type type)
		{
			if (javaValue == null)
				return null;
			if (javaValue is string || javaValue.GetType ().IsPrimitive)
				return type == typeof (object) || type == javaValue.GetType () ? javaValue : Convert.ChangeType (javaValue, type);
			var peerType = typeof (IJavaObject).IsAssignableFrom (type) ? type : typeof (Java.Lang.Object);
			return Java.Lang.Object.GetObject (NewRef (javaValue), JniHandleOwnership.TransferLocalRef, peerType);
		}

		/// <summary>A managed value as Java holds it: a peer's Java object, anything else as it is.</summary>
		internal static object ToJava (object managed)
		{
			return managed is IJavaObject j ? Target (j.Handle) : managed;
		}
	}
}
