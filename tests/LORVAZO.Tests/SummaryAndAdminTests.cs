using System.Linq;
using System.Threading;
using Shared.Core.Models;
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

		static string Count(string tile) => Tree().OfType<Label>().FirstOrDefault(l => l.AutomationId == tile + "Count")?.Text;

		static void ShowMenu()
		{
			OnMain(() => { if (!Tree().OfType<MenuView>().Any()) Tree().OfType<Shared.Core.Controls.LayoutManager>().First().ToggleMenu(); });
			Thread.Sleep(1000);
		}

		[Fact]
		public void DecidingOnePositivePayItemDropsTheDailySummarysUndecidedCountByOne()
		{
			_app.SignOn("jdoe", "Passw0rd!");
			Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
			ShowMenu();
			TapText("DAILY SUMMARY");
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
			Until(() => Count("DecisionItemsTile") == (before - 1).ToString("#,##0"));

			ShowMenu();
			TapText("LOG OUT");
		}
	}
}
