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
				&& w.Source.EndsWith("/account/index") && w.Status == HybridWebViewStatus.Navigated
				? ((Shared.Droid.Renderers.HybridWebViewRenderer)Xamarin.Forms.Platform.Android.Platform.GetRenderer(w)).Control.PageHtml : null, 60);

		[Fact]
		public void WrongPasswordIsRefusedTheGoodOneOpensTheLandingPageAndLogOutEndsTheSession()
		{
			_app.SignOn("jdoe", "not-the-password");
			Assert.Equal("The user ID or password you entered is incorrect.", AnswerAlert(true));
			Until(() => Find<Entry>("PasswordEntry").Text == "" && !Find<Button>("SignInButton").IsEnabled);
			Assert.False(OnMain(() => Shared.Core.App.Current.Session.IsAuthenticated));

			_app.SignOn("jdoe", "Passw0rd!");
			// The web view fetched the page with the session cookie: without it the server sends it to the time-out page.
			Assert.Contains("Welcome, Jane Doe", LandingPage());
			var session = LiveSession("jdoe");
			Assert.NotNull(session);
			var sent = ((JsonArray)session.SignOnAttributes).ToDictionary(a => a["Name"].ToString(), a => a["Value"].ToString());
			Assert.Matches(@"^Success\|\d+(\.\d+)?$", sent["ThreatStatus"]);
			Assert.NotEmpty(sent["ThreatSessionId"]);

			_app.OpenTile("Log Out");
			Until(OnSignOnScreen);
			Until(() => session.Ended);
		}

		[Fact]
		public void TheSessionPollReturnsToTheSignOnScreenOnceTheServerHasEndedTheSession()
		{
			_app.SignOn("jdoe", "Passw0rd!");
			LandingPage();
			lock (_app.Server.State.Sync)
				LiveSession("jdoe").Ended = true;
			// CheckSession runs every 30 s while signed on.
			Until(OnSignOnScreen, 45);
		}
	}
}
