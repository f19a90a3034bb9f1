// Stand-in for Android.OS of Mono.Android (Looper, Handler, Bundle): not the real library.
// The main looper is a message queue served by ONE dedicated thread ("main"), started on first use of
// Looper.MainLooper. That thread carries a SynchronizationContext posting to the looper, so an await in
// code running on it (e.g. an async OnCreate) continues on the main thread, as on Android.
// An exception escaping a message is written to stderr as "FATAL EXCEPTION: main" and the loop goes on
// (on a phone the app would close).
//
//   Android.OS.Looper.MainLooper            the main looper (its thread starts on first use)
//   Android.OS.Looper.MyLooper()            the looper of the calling thread, or null
//   looper.IsCurrentThread                  true on the looper's own thread
//   new Android.OS.Handler(looper).Post(Action) / .PostDelayed(Action, long delayMillis)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
	public sealed partial class Looper
	{
		static readonly Lazy<Looper> main = new Lazy<Looper> (() => new Looper ("main"), LazyThreadSafetyMode.ExecutionAndPublication);

		[ThreadStatic]
		static Looper current;

		readonly SortedDictionary<(long Due, long Sequence), Action> queue = new SortedDictionary<(long, long), Action> ();
		readonly Stopwatch clock = Stopwatch.StartNew ();
		readonly Thread thread;
		long sequence;

		Looper (string name)
		{
			thread = new Thread (Loop) { Name = name, IsBackground = true };
			thread.Start ();
		}

		public static Looper MainLooper => main.Value;

		public static Looper MyLooper () => current;

		public bool IsCurrentThread => Thread.CurrentThread == thread;

		internal bool Enqueue (Action action, long delayMillis)
		{
			lock (queue) {
				queue.Add ((clock.ElapsedMilliseconds + Math.Max (0, delayMillis), ++sequence), action);
				Monitor.PulseAll (queue);
				return true;
			}
		}

		void Loop ()
		{
			current = this;
			SynchronizationContext.SetSynchronizationContext (new LooperSynchronizationContext (this));
			while (true) {
				Action next;
				lock (queue) {
					while (true) {
						if (queue.Count > 0) {
							var first = default (KeyValuePair<(long Due, long Sequence), Action>);
							foreach (var entry in queue) { first = entry; break; }
							long wait = first.Key.Due - clock.ElapsedMilliseconds;
							if (wait <= 0) {
								queue.Remove (first.Key);
								next = first.Value;
								break;
							}
							Monitor.Wait (queue, (int) Math.Min (wait, int.MaxValue));
						} else
							Monitor.Wait (queue);
					}
				}
				try {
					next ();
				} catch (Exception e) {
					Console.Error.WriteLine ("FATAL EXCEPTION: " + thread.Name + Environment.NewLine + e);
				}
			}
		}

		sealed class LooperSynchronizationContext : SynchronizationContext
		{
			readonly Looper looper;

			public LooperSynchronizationContext (Looper looper) { this.looper = looper; }

			public override void Post (SendOrPostCallback d, object state) => looper.Enqueue (() => d (state), 0);

			public override void Send (SendOrPostCallback d, object state)
			{
				if (looper.IsCurrentThread) {
					d (state);
					return;
				}
				using (var done = new ManualResetEventSlim ()) {
					Exception error = null;
					looper.Enqueue (() => {
						try { d (state); } catch (Exception e) { error = e; } finally { done.Set (); }
					}, 0);
					done.Wait ();
					if (error != null)
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (error).Throw ();
				}
			}

			public override SynchronizationContext CreateCopy () => this;
		}
	}

	public partial class Handler
	{
		public Handler (Looper looper)
		{
			Looper = looper;
		}

		public Looper Looper { get; }

		public bool Post (Action action) => Looper.Enqueue (action, 0);

		public bool PostDelayed (Action action, long delayMillis) => Looper.Enqueue (action, delayMillis);
	}

	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed partial class Bundle : Java.Lang.Object
	{
	}
}
