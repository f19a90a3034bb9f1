// Stand-in for the Java side of the TrustDefender SDK (com/solvinia/TrustDefender/*), the device-profiling
// (fraud) service that SolviNiaBinding binds: a plain stand-in, not the SDK rebuilt. It profiles nothing and
// sends nothing.
// How it is reached: 004's project references this assembly and marks itself with
// [assembly: Java.Interop.JavaLibrary("TrustDefenderSdk")] (an AssemblyAttribute in SolviNiaBinding.csproj, in
// place of the embedded .jar of a real binding). The Android stand-in (stubs/Mono.Android, JavaVM.cs) loads this
// assembly on the first lookup of a Java class it does not know, and registers each public
// JavaClassImplementation below as that Java class; the binding's own JNI calls then land here.
// What it does:
//   Config            keeps org id, fingerprint server and context (setters return the same Config).
//   TrustDefender     getInstance() is one object; init(Config) keeps the config's org id and answers THM_OK,
//                     or THM_CONFIGURATION_ERROR when its org id, server or context is missing.
//   doProfileRequest  makes a session id (32 hex digits), returns a Profile naming it at once, and on a thread
//                     of its own calls the notifier's complete(Profile$Result) with THM_OK and that id;
//                     before a successful init the result is THM_NOT_YET with no session id.
//   THMStatusCode     the SDK's status constants (static fields and valueOf).
// ProfilingService.Sessions records each session made (session id -> org id), as the service's own records.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Java.Interop;

namespace TrustDefenderSdk
{
	public static class ProfilingService
	{
		static readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string> ();

		/// <summary>The sessions profiled so far: session id -> org id.</summary>
		public static IReadOnlyDictionary<string, string> Sessions => sessions;

		internal static void Record (string sessionId, string orgId) => sessions[sessionId] = orgId;
	}

	public sealed class ConfigClass : JavaClassImplementation
	{
		internal sealed class Instance
		{
			public string OrgId;
			public string FPServer;
			public object Context;
		}

		public ConfigClass () : base ("com/solvinia/TrustDefender/Config", typeof (Instance)) { }

		public override object NewInstance (string signature, object[] args) => new Instance ();

		public override object Invoke (object self, string name, string signature, object[] args)
		{
			var config = (Instance) self;
			switch (name) {
			case "setOrgId": config.OrgId = (string) args[0]; return config;
			case "setFPServer": config.FPServer = (string) args[0]; return config;
			case "setContext": config.Context = args[0]; return config;
			}
			return null;
		}
	}

	public sealed class TrustDefenderClass : JavaClassImplementation
	{
		internal sealed class Instance
		{
			public string OrgId;
			public bool Initialised;
		}

		static readonly Instance instance = new Instance ();

		public TrustDefenderClass () : base ("com/solvinia/TrustDefender/TrustDefender", typeof (Instance)) { }

		public override object Invoke (object self, string name, string signature, object[] args)
		{
			switch (name) {
			case "getInstance":
				return instance;
			case "init":
				return Init ((Instance) self, (ConfigClass.Instance) args[0]);
			case "doProfileRequest":
				return DoProfileRequest ((Instance) self, args[1]);
			}
			return null;
		}

		static object Init (Instance sdk, ConfigClass.Instance config)
		{
			lock (sdk) {
				sdk.OrgId = config.OrgId;
				sdk.Initialised = !string.IsNullOrEmpty (config.OrgId) && !string.IsNullOrEmpty (config.FPServer) && config.Context != null;
				return THMStatusCodeClass.Get (sdk.Initialised ? "THM_OK" : "THM_CONFIGURATION_ERROR");
			}
		}

		static object DoProfileRequest (Instance sdk, object notifier)
		{
			string orgId;
			bool initialised;
			lock (sdk) {
				orgId = sdk.OrgId;
				initialised = sdk.Initialised;
			}
			string sessionId = initialised ? Guid.NewGuid ().ToString ("N") : null;
			var result = new ProfileClass.Result {
				Status = THMStatusCodeClass.Get (initialised ? "THM_OK" : "THM_NOT_YET"),
				SessionID = sessionId,
			};
			var thread = new Thread (() => {
				if (sessionId != null)
					ProfilingService.Record (sessionId, orgId);
				CallMethod (notifier, "complete", "(Lcom/solvinia/TrustDefender/Profile$Result;)V", result);
			}) { IsBackground = true, Name = "TrustDefender profiling" };
			thread.Start ();
			return new ProfileClass.Instance { SessionID = sessionId };
		}
	}

	public sealed class ProfileClass : JavaClassImplementation
	{
		internal sealed class Instance
		{
			public string SessionID;
		}

		internal sealed class Result
		{
			public object Status;
			public string SessionID;
		}

		public ProfileClass () : base ("com/solvinia/TrustDefender/Profile", typeof (Instance)) { }

		public override object Invoke (object self, string name, string signature, object[] args) =>
			name == "getSessionID" ? ((Instance) self).SessionID : null;
	}

	public sealed class ProfileResultClass : JavaClassImplementation
	{
		public ProfileResultClass () : base ("com/solvinia/TrustDefender/Profile$Result", typeof (ProfileClass.Result)) { }

		public override object Invoke (object self, string name, string signature, object[] args)
		{
			var result = (ProfileClass.Result) self;
			switch (name) {
			case "getStatus": return result.Status;
			case "getSessionID": return result.SessionID;
			}
			return null;
		}
	}

	public sealed class ProfilingOptionsClass : JavaClassImplementation
	{
		internal sealed class Instance { }

		public ProfilingOptionsClass () : base ("com/solvinia/TrustDefender/ProfilingOptions", typeof (Instance)) { }

		public override object NewInstance (string signature, object[] args) => new Instance ();
	}

	public sealed class THMStatusCodeClass : JavaClassImplementation
	{
		internal sealed class Constant
		{
			public string Name;
		}

		static readonly Constant[] constants = new[] {
			"THM_NOT_YET", "THM_OK", "THM_CONNECTION_ERROR", "THM_HOST_NOT_FOUND_ERROR", "THM_NETWORK_TIMEOUT_ERROR",
			"THM_HOST_VERIFICATION_ERROR", "THM_INTERRUPTED_ERROR", "THM_PARTIAL_PROFILE", "THM_CONFIGURATION_ERROR",
			"THM_CERTIFICATE_MISMATCH", "THM_END_NOTIFIER_NOT_FOUND",
		}.Select (name => new Constant { Name = name }).ToArray ();

		public THMStatusCodeClass () : base ("com/solvinia/TrustDefender/THMStatusCode", typeof (Constant)) { }

		internal static object Get (string name) =>
			constants.FirstOrDefault (c => c.Name == name) ?? throw new ArgumentException ("No enum constant THMStatusCode." + name);

		public override object GetField (object self, string name, string signature) => self == null ? Get (name) : null;

		public override object Invoke (object self, string name, string signature, object[] args) =>
			name == "valueOf" ? Get ((string) args[0]) : null;
	}
}
