// Stand-in for the Java interop layer of Mono.Android (Java.Interop.TypeManager): not the real library.
// Also holds the stand-in's own hook for Java library stand-ins: a Java class written in C# derives from
// JavaClassImplementation, and a binding assembly names the assembly that holds them with
// [assembly: JavaLibrary("AssemblyName")] (see JavaVM.cs for how they are found).
using System;

namespace Java.Interop
{
	public static class TypeManager
	{
		// Peers are made from the managed type that asks (GetObject<T>), so the packages' lookups are not kept.
		public static void RegisterPackages (string[] packages, Converter<string, Type>[] lookups) { }

		/// <summary>Finds "javaType:Managed.Name" in mappings; a Java "$" stands as "/" on the managed side, returned as the "+" of a nested type name.</summary>
		public static string LookupTypeMapping (string[] mappings, string javaType)
		{
			string prefix = javaType + ":";
			foreach (var mapping in mappings)
				if (mapping.StartsWith (prefix, StringComparison.Ordinal))
					return mapping.Substring (prefix.Length).Replace ('/', '+');
			return null;
		}
	}

	/// <summary>Names the assembly holding the stand-in of the Java library that a binding assembly binds.</summary>
	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class JavaLibraryAttribute : Attribute
	{
		public JavaLibraryAttribute (string assemblyName) { AssemblyName = assemblyName; }
		public string AssemblyName { get; }
	}

	/// <summary>
	/// One Java class of a Java library stand-in. Its objects are plain .NET objects of InstanceType.
	/// Arguments arrive as Java values: strings, boxed primitives, other Java objects (a managed peer such as
	/// an Android Context or a C# implementation of a Java interface arrives as itself). Results go back the same way.
	/// </summary>
	public abstract class JavaClassImplementation
	{
		protected JavaClassImplementation (string jniName, Type instanceType)
		{
			JniName = jniName;
			InstanceType = instanceType;
		}

		public string JniName { get; }
		public Type InstanceType { get; }

		public virtual object NewInstance (string signature, object[] args) =>
			throw new MissingMethodException (JniName, "<init>" + signature);

		/// <summary>An instance (self) or static (self null) method call.</summary>
		public virtual object Invoke (object self, string name, string signature, object[] args) => null;

		public virtual object GetField (object self, string name, string signature) => null;

		/// <summary>Java code calling a method on any Java object: another library class, or a managed peer (through its [Register] connector).</summary>
		public static object CallMethod (object target, string name, string signature, params object[] args) =>
			Android.Runtime.JavaVM.InvokeOn (target, name, signature, args);
	}
}
