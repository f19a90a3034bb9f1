using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace LORVAZO.Tests
{
	/// <summary>
	/// One app a test process, as on a phone: started from its launcher activity (through examples/Start)
	/// with the server down, then the bank-server stand-in is started and Retry is tapped. Every test of
	/// the "App" collection drives this one app through its element tree, on the main thread.
	/// </summary>
	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppFixture> { }

	public sealed class AppFixture : IDisposable
	{
		public BankServer.Host Server { get; }
		public Start.SignOnScreen ServerDownScreen { get; }
		public Start.SignOnScreen RetriedScreen { get; }

		public AppFixture()
		{
			// A fresh phone: the app's private storage starts empty.
			Environment.SetEnvironmentVariable("ANDROID_DATA", Path.Combine(Path.GetTempPath(), "lorvazo-" + Guid.NewGuid().ToString("N")));
			ServerDownScreen = Start.Program.LaunchToSignOn(TimeSpan.FromSeconds(60));
			Server = BankServer.Host.Start();
			Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(b => b.Text == "Retry")));
			RetriedScreen = Until(() => Start.SignOnScreen.Read() is Start.SignOnScreen s && s.FormShown && s.SessionInitialized ? s : null, 60);
		}

		public void Dispose() => Server.Dispose();

		public static T OnMain<T>(Func<T> read) => Start.Program.OnMain(read);

		public static void OnMain(Action act) => OnMain(() => { act(); return 0; });

		/// <summary>Polls probe on the main thread until it gives a value; fails the test after the timeout.</summary>
		public static T Until<T>(Func<T> probe, int seconds = 30) where T : class
		{
			var deadline = DateTime.UtcNow.AddSeconds(seconds);
			while (true)
			{
				var value = OnMain(probe);
				if (value != null)
					return value;
				Assert.True(DateTime.UtcNow < deadline, "timed out waiting; the screen shows: " + string.Join(" | ", OnMain(Texts)));
				Thread.Sleep(100);
			}
		}

		public static void Until(Func<bool> condition, int seconds = 30) => Until(() => condition() ? "" : null, seconds);

		/// <summary>The visible elements of the app: its pages, then the modal pages over them (main thread).</summary>
		public static IEnumerable<Element> Tree()
		{
			var main = Application.Current?.MainPage;
			if (main == null)
				return Enumerable.Empty<Element>();
			return new[] { main }.Concat(main.Navigation.ModalStack).SelectMany(Visible);
		}

		static IEnumerable<Element> Visible(Element element)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				yield break;
			yield return element;
			foreach (var child in ((IElementController)element).LogicalChildren.ToList())
				foreach (var descendant in Visible(child))
					yield return descendant;
		}

		/// <summary>The visible element named name (x:Name) in any XAML of the tree (main thread).</summary>
		public static T Find<T>(string name) where T : Element
		{
			var visible = new HashSet<Element>(Tree());
			return visible.Where(e => NameScope.GetNameScope(e) != null)
				.Select(e => e.FindByName(name) as T)
				.FirstOrDefault(found => found != null && visible.Contains(found));
		}

		/// <summary>The texts on the screen: labels (with their spans), buttons and entries (main thread).</summary>
		public static List<string> Texts() => Tree().Select(e => e switch
		{
			Label l => l.Text ?? (l.FormattedText == null ? null : string.Concat(l.FormattedText.Spans.Select(s => s.Text))),
			Button b => b.Text,
			Entry en => en.Text,
			_ => null
		}).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();

		/// <summary>A tap as the user makes it: a button's click, or the tap gesture of the element or its nearest ancestor.</summary>
		public static void Tap(Element element) => OnMain(() =>
		{
			if (element is Button button)
			{
				((IButtonController)button).SendClicked();
				return;
			}
			for (var e = element; e != null; e = e.Parent)
			{
				var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
				if (tap != null)
				{
					tap.SendTapped((View)e);
					return;
				}
			}
			throw new InvalidOperationException("nothing to tap on " + element);
		});

		/// <summary>Taps the visible label or button that shows text.</summary>
		public static void TapText(string text) =>
			Tap(Until(() => Tree().FirstOrDefault(e => (e as Label)?.Text == text || (e as Button)?.Text == text)));

		/// <summary>Taps the row of item in a grouped list, as the platform reports a row tap (selects it, then ItemTapped).</summary>
		public static void TapRow(ListView list, object item) => OnMain(() =>
		{
			var groups = ((System.Collections.IEnumerable)list.ItemsSource).Cast<System.Collections.IList>().ToList();
			var group = groups.FindIndex(g => g.Contains(item));
			((IListViewController)list).NotifyRowTapped(group, groups[group].IndexOf(item), null);
		});

		/// <summary>Types into the entry named name, as the keyboard does (Text changes, then Completed when asked).</summary>
		public static void Type(string name, string text) => OnMain(() => Find<Entry>(name).Text = text);

		/// <summary>Picks date in the picker's dialog as the platform does: the picker holds the focus while the dialog is open, OK sets the date.</summary>
		public static void PickDate(DatePicker picker, DateTime date) => OnMain(() =>
		{
			((IElementController)picker).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
			picker.Date = date;
			((IElementController)picker).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
		});

		/// <summary>Signs on from the sign-on screen; returns when the sign-on request has ended.</summary>
		public void SignOn(string user, string password)
		{
			// One sign-on screen only: a screen being replaced (it fades out) still shows its form for a moment.
			Until(() => Tree().OfType<Shared.Core.Views.SignOnView>().Count() == 1 && Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 60);
			Type("UserNameEntry", user);
			Type("PasswordEntry", password);
			Tap(Until(() => Find<Button>("SignInButton") is Button b && b.IsEnabled ? b : null));
		}

		/// <summary>Signs jdoe on unless a user is signed on, and waits for the landing page in the main content.</summary>
		public void SignedOn()
		{
			if (!OnMain(() => Shared.Core.App.Current.Session.IsAuthenticated))
				SignOn("jdoe", "Passw0rd!");
			Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
			Until(() => Tree().OfType<Shared.Core.Views.HybridWebView>().FirstOrDefault(), 60);
		}

		/// <summary>Logs out from the side menu, leaving the sign-on screen for the next test.</summary>
		public void LogOut()
		{
			OpenTile("Log Out");
			Until(() => !Shared.Core.App.Current.Session.IsAuthenticated && Find<Entry>("UserNameEntry") != null, 60);
		}

		public static bool In(Element element, Element ancestor) => element != null && (element == ancestor || In(element.Parent, ancestor));

		/// <summary>Opens the side menu and taps the tile titled title.</summary>
		public void OpenTile(string title)
		{
			// The menu may be closed again by the app (sign-on, a loading page), so it is reopened until the tile shows.
			Tap(Until(() =>
			{
				if (!Tree().OfType<Shared.Core.Views.MenuView>().Any())
					Tree().OfType<Shared.Core.Controls.LayoutManager>().First().ToggleMenu();
				return Tree().FirstOrDefault(e => (e as Label)?.Text == title.ToUpperInvariant() || (e as Button)?.Text == title.ToUpperInvariant());
			}));
		}

		/// <summary>The alert open now (waits for one), answered with accept or cancel.</summary>
		public static string AnswerAlert(bool accept)
		{
			var alert = Until(() => Xamarin.Forms.Platform.Android.Platform.OpenAlerts.FirstOrDefault());
			alert.SetResult(accept);
			return alert.Message;
		}

		/// <summary>Picks button in the action sheet open now (waits for one).</summary>
		public static void ChooseAction(string button) =>
			Until(() => Xamarin.Forms.Platform.Android.Platform.OpenActionSheets.FirstOrDefault()).SetResult(button);
	}
}
