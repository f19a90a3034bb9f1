/*
 * Checks two screens the fixture recorded at launch. With the server down, "App not available"
 * shows and the form does not. After the retry, the sign-on form shows with Sign In disabled and
 * the footer text present.
 */
using Xunit;

namespace LORVAZO.Tests
{
	[Collection("App")]
	public class StartTests
	{
		readonly AppFixture _app;

		public StartTests(AppFixture app) => _app = app;

		[Fact]
		public void LaunchEndsOnTheRetryPanelUntilTheServerAnswersThenOnTheSignOnForm()
		{
			Assert.True(_app.ServerDownScreen.AppNotAvailableShown);
			Assert.False(_app.ServerDownScreen.FormShown);
			Assert.Contains("Label:  App not available", _app.ServerDownScreen.Lines);

			Assert.False(_app.RetriedScreen.AppNotAvailableShown);
			Assert.Contains("Button: Sign In (disabled)", _app.RetriedScreen.Lines);
			Assert.Contains("Label:  Example Financial, part of Sample Holdings Group.", _app.RetriedScreen.Lines);
		}
	}
}
