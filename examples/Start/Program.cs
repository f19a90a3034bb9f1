// The start: does on this machine what Android does on a phone. Through the Android stand-in it
// launches the app's MainLauncher (StartupActivity) on the main looper; the app goes on by itself
// (MainActivity -> Forms.Init -> App -> sign-on screen). This prints what the sign-on screen shows.
//   dotnet run --project examples/Start [-- --keep-running]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var screen = LaunchToSignOn(TimeSpan.FromSeconds(60));
			if (screen == null)
			{
				Console.WriteLine("The sign-on screen did not settle.");
				return 1;
			}
			Console.WriteLine(screen);
			if (args.Contains("--keep-running"))
				Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>
		/// Launches StartupActivity and waits until the sign-on screen shows either its form (with the
		/// session initialised) or its "App not available" retry panel; returns what it shows.
		/// </summary>
		public static SignOnScreen LaunchToSignOn(TimeSpan timeout)
		{
			Android.App.Application.Launch(typeof(Zendalix.LORVAZO.Droid.StartupActivity));
			var deadline = DateTime.UtcNow + timeout;
			while (DateTime.UtcNow < deadline)
			{
				var screen = OnMain(SignOnScreen.Read);
				if (screen != null && screen.Settled)
					return screen;
				Thread.Sleep(200);
			}
			return null;
		}

		public static T OnMain<T>(Func<T> read)
		{
			var done = new TaskCompletionSource<T>();
			new Handler(Looper.MainLooper).Post(() =>
			{
				try { done.SetResult(read()); }
				catch (Exception e) { done.SetException(e); }
			});
			return done.Task.GetAwaiter().GetResult();
		}
	}

	public class SignOnScreen
	{
		public bool FormShown { get; private set; }
		public bool AppNotAvailableShown { get; private set; }
		public bool SessionInitialized { get; private set; }
		public List<string> Lines { get; } = new List<string>();

		public bool Settled => AppNotAvailableShown || (FormShown && SessionInitialized);

		/// <summary>Reads the sign-on screen from the running app's element tree (main thread only).</summary>
		public static SignOnScreen Read()
		{
			var app = Shared.Core.App.Current;
			var view = app?.MainPage == null ? null : Visible(app.MainPage).OfType<Shared.Core.Views.SignOnView>().FirstOrDefault();
			if (view == null)
				return null;

			var screen = new SignOnScreen
			{
				FormShown = view.FindByName<View>("LoginForm").IsVisible,
				AppNotAvailableShown = view.FindByName<View>("MenuFailedLayout").IsVisible,
				SessionInitialized = app.Session.SessionInitialized
			};
			foreach (var element in Visible(view))
			{
				switch (element)
				{
					case Label label when !string.IsNullOrWhiteSpace(label.Text) && label.Text.All(c => c < 0xE000 || c > 0xF8FF):
						screen.Lines.Add("Label:  " + label.Text);
						break;
					case Button button:
						screen.Lines.Add("Button: " + button.Text + (button.IsEnabled ? "" : " (disabled)"));
						break;
					case Entry entry:
						screen.Lines.Add("Entry:  " + (entry.Placeholder ?? "") + (entry.IsPassword ? " (masked)" : ""));
						break;
				}
			}
			return screen;
		}

		static IEnumerable<Element> Visible(Element element)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				yield break;
			yield return element;
			foreach (var child in ((IElementController)element).LogicalChildren)
				foreach (var descendant in Visible(child))
					yield return descendant;
		}

		public override string ToString()
		{
			var state = AppNotAvailableShown ? "\"App not available\" retry panel" : "sign-on form";
			return "Sign-on screen: " + state + (SessionInitialized ? ", session initialised" : "")
				+ Environment.NewLine + string.Join(Environment.NewLine, Lines.Select(l => "  " + l));
		}
	}
}
