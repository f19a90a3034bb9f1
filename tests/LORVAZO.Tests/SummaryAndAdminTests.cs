/*
 * Tests the daily summary and the admin environment switch, both reached through the side menu.
 * The first reads the decision-items tile count and pays one undecided item through the detail
 * view model's command. It then waits for the server to log the pay request and expects the tile
 * to show one fewer. The second taps the menu logo six times to reach the admin code entry and
 * checks that a wrong code keeps Staging hidden. It then switches to Staging and back to
 * environment 0.
 */
using System.Linq;
using System.Threading;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Shared.Core.Views;
using Xamarin.Forms;
using Xunit;
using static LORVAZO.Tests.AppFixture;

namespace LORVAZO.Tests
{
	[Collection("App")]
	public class SummaryAndAdminTests
	{
		readonly AppFixture _app;

		public SummaryAndAdminTests(AppFixture app) => _app = app;

		/// <summary>
		/// The count label's AutomationId is the tile name plus "Count"; this returns null while no
		/// such label exists.
		/// </summary>
		static string Count(string tile) => Tree().OfType<Label>().FirstOrDefault(l => l.AutomationId == tile + "Count")?.Text;

		static void ShowMenu()
		{
			Thread.Sleep(1000);
			OnMain(() => Tree().OfType<Shared.Core.Controls.LayoutManager>().First().ShowMenu());
			Thread.Sleep(1000);
		}

		[Fact]
		public void DecidingOnePositivePayItemDropsTheDailySummarysUndecidedCountByOne()
		{
			_app.SignOn("jdoe", "Passw0rd!");
			Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
			ShowMenu();
			TapText("DAILY SUMMARY");
			// Waits until the label starts with a digit, so placeholder text is never parsed.
			var before = int.Parse(Until(() => Count("DecisionItemsTile") is string c && char.IsDigit(c[0]) ? c : null));

			Tap(Until(() => Tree().OfType<Frame>().FirstOrDefault(f => f.AutomationId == "DecisionItemsTile")));
			var screen = Until(() => Tree().OfType<PosPayDecisionItemsMasterDetailView>().FirstOrDefault());
			var list = (PosPayDecisionItemsViewModel)screen.Master.ViewModel;
			var item = Until(() => list.ItemsSource.FirstOrDefault(i => i.Decision.Id == PosPayDecisionItemStatus.Undecided));
			var detail = (PosPayDecisionItemsDetailViewModel)screen.Detail.ViewModel;
			OnMain(() => detail.PayDecisionItemCommand.Execute(item));
			Until(() => _app.Server.State.Requests.Any(r => ((string)r["Path"]).EndsWith("/" + item.Key + "/pay")));

			ShowMenu();
			TapText("DAILY SUMMARY");
			// Uses the same grouping as the label; for example, before = 1001 gives "1,000".
			Until(() => Count("DecisionItemsTile") == (before - 1).ToString("#,##0"));

			ShowMenu();
			TapText("LOG OUT");
		}

		[Fact]
		public void AWrongThenTheRightAdminCodeUnlocksTheEnvironmentSwitch()
		{
			Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 60);
			ShowMenu();
			var logo = Until(() => Find<Image>("MenuLogo"));
			// Six taps on the menu logo open the admin code entry.
			for (var i = 0; i < 6; i++)
				Tap(logo);

			Until(() => Find<Entry>("AdminCodeEntry") != null);
			Type("AdminCodeEntry", "135790");
			TapText("Validate Code");
			Until(() => Texts().Contains("Admin code is not correct."));
			Assert.False(OnMain(() => Tree().OfType<Label>().Any(l => l.Text == "Staging")));

			Type("AdminCodeEntry", "246810");
			TapText("Validate Code");
			TapText("Staging");
			Until(() => Shared.Core.App.Current.Session.BaseUrl == "https://app.staging.customer.example/mobilev2");
			// Confirms the switch by waiting for a session-start request sent to the staging host.
			Until(() => _app.Server.State.Requests.Any(r => (string)r["Host"] == "app.staging.customer.example" && ((string)r["Path"]).EndsWith("/IntializeSession")));
			Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated);

			// Selecting environment 0 restores the default base URL for later tests in the
			// collection.
			OnMain(() => Shared.Core.App.Current.SelectNewEnvironment(0));
			Until(() => Shared.Core.App.Current.Session.BaseUrl == "https://app.customer.example/mobilev2");
		}
	}
}
