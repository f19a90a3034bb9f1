/*
 * Runs sign-on tests against the in-process bank server. The first refuses a wrong password, then
 * accepts the right one, opens the web landing page, records the profiling attributes and logs
 * out. The second handles a user with a pending sign-on task, completed by tapping links in the
 * web view. The third covers the session poll, which goes back to sign-on after the server ends
 * the session. Helpers read the server's sessions under its lock and take page HTML from the
 * Android HybridWebView renderer.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Shared.Core.Models;
using Shared.Core.Views;
using Xamarin.Forms;
using Xunit;
using static LORVAZO.Tests.AppFixture;

namespace LORVAZO.Tests
{
	[Collection("App")]
	public class SignOnTests
	{
		readonly AppFixture _app;

		public SignOnTests(AppFixture app) => _app = app;

		/// <summary>
		/// Requires exactly one SignOnView in the tree and no authenticated session.
		/// </summary>
		static bool OnSignOnScreen() => Tree().OfType<SignOnView>().Count() == 1 && !Shared.Core.App.Current.Session.IsAuthenticated;

		/// <summary>The server's live session of the user, or null.</summary>
		BankServer.Session LiveSession(string user)
		{
			lock (_app.Server.State.Sync)
				return _app.Server.State.Sessions.Values.LastOrDefault(s => s.User?["SignOnName"]?.ToString() == user && !s.Ended);
		}

		/// <summary>The landing page, once the main content's web view has loaded it.</summary>
		static string LandingPage() => Until(() =>
			Tree().OfType<Shared.Core.Controls.LayoutManager>().First().MainContent is HybridWebView w
				&& w.Source.EndsWith("/account/index", System.StringComparison.OrdinalIgnoreCase) && w.Status == HybridWebViewStatus.Navigated
				? PageHtml(w) : null, 60);

		static string PageHtml(HybridWebView view) => ((Shared.Droid.Renderers.HybridWebViewRenderer)Xamarin.Forms.Platform.Android.Platform.GetRenderer(view)).Control.PageHtml;

		/// <summary>Taps the link showing text on the page in the web view, as a finger does.</summary>
		static void TapLink(HybridWebView view, string text) => OnMain(() =>
		{
			var web = ((Shared.Droid.Renderers.HybridWebViewRenderer)Xamarin.Forms.Platform.Android.Platform.GetRenderer(view)).Control;
			// The link text is regex-escaped so dots and commas match literally. Only the href of
			// the first anchor whose text matches exactly is tapped.
			web.TapLink(System.Text.RegularExpressions.Regex.Match(web.PageHtml, "<a [^>]*href=\"([^\"]*)\"[^>]*>" + System.Text.RegularExpressions.Regex.Escape(text) + "</a>").Groups[1].Value);
		});

		[Fact]
		public void WrongPasswordIsRefusedTheGoodOneOpensTheLandingPageAndLogOutEndsTheSession()
		{
			_app.SignOn("jdoe", "not-the-password");
			Assert.Equal("The user ID or password you entered is incorrect.", AnswerAlert(true));
			// After a refusal, the password box is cleared and Sign In is disabled.
			Until(() => Find<Entry>("PasswordEntry").Text == "" && !Find<Button>("SignInButton").IsEnabled);
			Assert.False(OnMain(() => Shared.Core.App.Current.Session.IsAuthenticated));

			_app.SignOn("jdoe", "Passw0rd!");
			// The web view fetched the page with the session cookie: without it the server sends it to the time-out page.
			Assert.Contains("Welcome, Jane Doe", LandingPage());
			var session = LiveSession("jdoe");
			Assert.NotNull(session);
			// The sign-on attributes the server received are a JSON array of Name/Value objects,
			// turned here into a dictionary keyed by name.
			var sent = ((JsonArray)session.SignOnAttributes).ToDictionary(a => a["Name"].ToString(), a => a["Value"].ToString());
			// Accepts, for example, "Success|1234" or "Success|1234.5".
			Assert.Matches(@"^Success\|\d+(\.\d+)?$", sent["ThreatStatus"]);
			Assert.NotEmpty(sent["ThreatSessionId"]);

			_app.OpenTile("Log Out");
			Until(OnSignOnScreen);
			Until(() => session.Ended);
		}

		[Fact]
		public void ASignOnTaskOpensAsAModalAndCompletingItSignsTheUserIn()
		{
			_app.SignOn("ttasker", "Tasks#2025");
			var tasks = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault(w => w.Source?.EndsWith("/SignOnTasks.aspx") == true && w.Status == HybridWebViewStatus.Navigated), 60);
			Assert.Contains("Accept the updated online banking agreement", PageHtml(tasks));
			Assert.True(OnMain(() => Shared.Core.App.Current.Session.IsSignOnTask));

			TapLink(tasks, "I agree, continue");
			// Waits for the completion text and for loading to stop before tapping the next link.
			Until(() => PageHtml(tasks)?.Contains("Your sign-on tasks are complete.") == true && !tasks.IsLoading);
			TapLink(tasks, "Continue");
			Assert.Contains("Welcome, Tom Tasker", LandingPage());
			Assert.False(OnMain(() => Shared.Core.App.Current.Session.IsSignOnTask));
			_app.LogOut();
		}

		[Fact]
		public void TheSessionPollReturnsToTheSignOnScreenOnceTheServerHasEndedTheSession()
		{
			_app.SignOn("jdoe", "Passw0rd!");
			LandingPage();
			// Ending the session under the lock mirrors the server ending it on its own side.
			lock (_app.Server.State.Sync)
				LiveSession("jdoe").Ended = true;
			// CheckSession runs every 30 s while signed on.
			Until(OnSignOnScreen, 45);
		}
	}
}
