// Stand-in for Android.App of Mono.Android (Activity, Application, [Activity]): not the real library.
// Activities live on the one main looper (Android.OS.Looper.MainLooper). StartActivity(intent) posts the
// launch to it: the activity of the intent's type is created (parameterless constructor) and its
// OnCreate(null) is run. With ActivityFlags.ClearTop a running activity of the same type and
// every activity started after it are finished first. Finish() takes the activity off the running list.
//
// Host side (what Android itself does on a phone; for the start example and tests):
//   Android.App.Application.Context                the application context (one Application object)
//   Android.App.Application.Launch(Type activity)  from any thread but the main one: starts the main looper
//                                                  if needed, launches the activity on it as StartActivity
//                                                  does, waits until its OnCreate has returned, returns it
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public partial class Activity : Context
	{
		protected virtual void OnCreate (Bundle savedInstanceState) { }

		internal void PerformCreate (Bundle savedInstanceState) => OnCreate (savedInstanceState);

		public virtual void SetContentView (int layoutResID) { }

		public virtual void Finish ()
		{
			lock (Application.running)
				Application.running.Remove (this);
		}
	}

	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public partial class Application : Context
	{
		static readonly Lazy<Application> application = new Lazy<Application> (() => new Application ());
		internal static readonly List<Activity> running = new List<Activity> ();

		public static Context Context => application.Value;

		public static Activity Launch (Type activityType)
		{
			if (Looper.MainLooper.IsCurrentThread)
				throw new InvalidOperationException ("Launch waits for the main thread; call it from the host's own thread.");
			var intent = new Intent (Context, activityType);
			intent.AddFlags (ActivityFlags.NewTask);
			return StartActivityOnMainLooper (intent).GetAwaiter ().GetResult ();
		}

		internal static Task<Activity> StartActivityOnMainLooper (Intent intent)
		{
			var started = new TaskCompletionSource<Activity> (TaskCreationOptions.RunContinuationsAsynchronously);
			new Handler (Looper.MainLooper).Post (() => {
				try {
					if ((intent.Flags & ActivityFlags.ClearTop) != 0) {
						Activity[] stack;
						lock (running)
							stack = running.ToArray ();
						int existing = Array.FindIndex (stack, a => a.GetType () == intent.ComponentType);
						if (existing >= 0)
							for (int i = stack.Length - 1; i >= existing; i--)
								stack[i].Finish ();
					}
					var activity = (Activity) Activator.CreateInstance (intent.ComponentType);
					lock (running)
						running.Add (activity);
					activity.PerformCreate (null);
					started.SetResult (activity);
				} catch (Exception e) {
					started.SetException (e);
					throw;
				}
			});
			return started.Task;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false)]
	public sealed partial class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool Exported { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}
}
