/*
 * Tells the runtime how to map Java class names under com/solvinia/TrustDefender to managed type
 * names, building the mapping table on the first lookup.
 */
using System;
using System.Linq;
using Java.Interop;
using Android.App;
using Android.Runtime;


namespace Java.Interop {
	internal class __TypeRegistrations {

		/// <summary>
		/// Registers one lookup for Java types under "com/solvinia/TrustDefender", letting the
		/// runtime map those Java names to managed types when it wraps objects.
		/// </summary>
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new string[]{
					"com/solvinia/TrustDefender",
				},
				new System.Converter<string, System.Type>[]{
					new System.Converter<string, System.Type> (lookup_com_solvinia_TrustDefender_package),
				});
		}
		/// <summary>
		/// Finds javaType in mappings and resolves the managed name with Type.GetType. Returns null
		/// when either step finds nothing.
		/// </summary>
		static System.Type Lookup (string[] mappings, string javaType)
		{
			var type     = TypeManager.LookupTypeMapping (mappings, javaType);
			if (type == null)
				return null;
			return Type.GetType (type);
		}

		static Type lookup_com_solvinia_TrustDefender_package (string klass)
		{
			// The table is built on first use and kept in the static field below for later
			// lookups.
			if (package_com_solvinia_TrustDefender_mappings == null) {
				// Each entry pairs a JNI class name with a managed type name, separated by a
				// colon. Nested Java classes such as Profile$Result map to managed names written
				// with '/'.
				package_com_solvinia_TrustDefender_mappings = new string[]{
					"com/solvinia/TrustDefender/Config:Shared.Droid.Bindings.SolviNia.Config",
					"com/solvinia/TrustDefender/NativeGathererHelper:Shared.Droid.Bindings.SolviNia.NativeGathererHelper",
					"com/solvinia/TrustDefender/Profile:Shared.Droid.Bindings.SolviNia.Profile",
					"com/solvinia/TrustDefender/Profile$Result:Shared.Droid.Bindings.SolviNia.Profile/Result",
					"com/solvinia/TrustDefender/ProfilingOptions:Shared.Droid.Bindings.SolviNia.ProfilingOptions",
					"com/solvinia/TrustDefender/StrongAuth:Shared.Droid.Bindings.SolviNia.StrongAuth",
					"com/solvinia/TrustDefender/StrongAuth$AuthenticationStatus:Shared.Droid.Bindings.SolviNia.StrongAuth/AuthenticationStatus",
					"com/solvinia/TrustDefender/StrongAuth$StrongAuthConfiguration:Shared.Droid.Bindings.SolviNia.StrongAuth/StrongAuthConfiguration",
					"com/solvinia/TrustDefender/THMStatusCode:Shared.Droid.Bindings.SolviNia.THMStatusCode",
					"com/solvinia/TrustDefender/TrustDefender:Shared.Droid.Bindings.SolviNia.TrustDefender",
				};
			}
			return Lookup (package_com_solvinia_TrustDefender_mappings, klass);
		}

		static string[] package_com_solvinia_TrustDefender_mappings;
	}
}
