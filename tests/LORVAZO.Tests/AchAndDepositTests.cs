using System.Linq;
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
	public class AchAndDepositTests
	{
		readonly AppFixture _app;

		public AchAndDepositTests(AppFixture app) => _app = app;

		void SignedOn()
		{
			if (!OnMain(() => Shared.Core.App.Current.Session.IsAuthenticated))
				_app.SignOn("jdoe", "Passw0rd!");
			Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
		}

		[Fact]
		public void PaysAnAchItemWithAuthorizeAndCreateFilterSavesTheFilterAndFindsItInThePreAuthorizationList()
		{
			SignedOn();
			_app.OpenTile("ACH Decisions");
			var decisions = Until(() => Tree().OfType<AchPosPayDecisionItemsMasterDetailView>().FirstOrDefault());
			var list = (AchPosPayDecisionItemsViewModel)decisions.Master.ViewModel;
			var item = Until(() => list.ItemsSource.FirstOrDefault(i => i.Decision.Id == AchPosPayDecisionItemStatusEnum.Undecided
				&& i.PreAuthorizationStatus != AchPosPayDecisionItemPreAuthItemStatus.ActivePreAuthorization && i.Account.Key != "A3"));
			var remaining = OnMain(() => list.RemainingCount);

			// The card's Pay action: the sheet offers the filter options, the item is paid, then the filter form opens.
			OnMain(() => list.PayDecisionItemCommand.Execute(item));
			ChooseAction("Authorize & Create Filter");
			Until(() => item.Decision.Id == AchPosPayDecisionItemStatusEnum.Pay && list.RemainingCount == remaining - 1);
			Until(() => Find<Button>("SaveAchFilter"));
			Assert.Equal(item.Company.Name, OnMain(() => Find<Entry>("CompanyNameEntry").Text));
			OnMain(() =>
			{
				Find<Switch>("HasMaxAmountToggle").IsToggled = false;
				Find<Switch>("HasExpirationToggle").IsToggled = false;
			});
			Tap(Find<Button>("SaveAchFilter"));
			Until(() => Find<Button>("SaveAchFilter") == null);

			_app.OpenTile("ACH Filters");
			var filters = Until(() => Tree().OfType<AchPosPayPreAuthItemsMasterDetailView>().FirstOrDefault());
			// The list as shown: its rows, grouped by account.
			var saved = Until(() => (Find<ListView>("SearchResultList")?.ItemsSource as System.Collections.IEnumerable)?
				.Cast<System.Collections.IEnumerable>().SelectMany(g => g.Cast<AchPosPayPreAuthItem>())
				.FirstOrDefault(p => p.Company.Id == item.Company.Id && p.Account.Key == item.Account.Key));
			Assert.Equal(AchPosPayPreAuthItemStatusEnum.InReview, saved.Status.Id);
			Assert.Equal(item.Company.Name, saved.Company.Name);
		}
	}
}
