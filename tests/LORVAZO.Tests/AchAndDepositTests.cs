/*
 * Two end-to-end tests drive the one shared app through its element tree with the statically
 * imported AppFixture helpers. Until polls on the main thread for screens and view-model state,
 * OnMain reads and sets controls there, and Tap and TapRow imitate user taps. Each test signs on
 * first and logs out in finally, so the next test of the collection starts at the sign-on screen.
 * The first test pays an undecided ACH item and then finds the filter it saved, while the second
 * builds a deposit and moves it through Approve to Complete.
 */
using System.Linq;
using Shared.Core.Controls;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Shared.Core.Views;
using Xamarin.Forms;
using Xunit;
using static LORVAZO.Tests.AppFixture;

namespace LORVAZO.Tests
{
	/// <summary>
	/// The "App" collection makes xUnit pass in the single AppFixture and keeps these tests from
	/// running in parallel with the rest of that collection.
	/// </summary>
	[Collection("App")]
	public class AchAndDepositTests
	{
		readonly AppFixture _app;

		public AchAndDepositTests(AppFixture app) => _app = app;

		[Fact]
		public void PaysAnAchItemWithAuthorizeAndCreateFilterSavesTheFilterAndFindsItInThePreAuthorizationList()
		{
			_app.SignedOn();
			try
			{
				_app.OpenTile("ACH Decisions");
				var decisions = Until(() => Tree().OfType<AchPosPayDecisionItemsMasterDetailView>().FirstOrDefault());
				var list = (AchPosPayDecisionItemsViewModel)decisions.Master.ViewModel;
				var item = Until(() => list.ItemsSource.FirstOrDefault(i => i.Decision.Id == AchPosPayDecisionItemStatusEnum.Undecided
					&& i.PreAuthorizationStatus != AchPosPayDecisionItemPreAuthItemStatus.ActivePreAuthorization && i.Account.Key != "A3"));
				// The count is read before paying so the wait below can expect exactly one fewer;
				// for example, 5 becomes 4.
				var remaining = OnMain(() => list.RemainingCount);

				// The row opens its card; the card's Pay offers the filter options, the item is paid, then the filter form opens.
				TapRow(Until(() => Tree().OfType<ListView>().FirstOrDefault(l => In(l, decisions))), item);
				// Matching the BindingContext picks the Pay button of this item's card rather than
				// one belonging to another row.
				var pay = Until(() => Tree().OfType<Button>().FirstOrDefault(b => b.AutomationId == "PayButton" && b.BindingContext == item));
				// A sheet dismissed without a choice (back key, a tap beside it) pays nothing.
				Tap(pay);
				ChooseAction(null);
				// A dismissed sheet changes nothing that could be polled, so the test pauses two
				// seconds and then checks that the decision is still Undecided.
				System.Threading.Thread.Sleep(2000);
				Assert.Equal(AchPosPayDecisionItemStatusEnum.Undecided, OnMain(() => item.Decision.Id));
				Tap(pay);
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
				// The save counts as done once SaveAchFilter is no longer in the visible tree.
				Until(() => Find<Button>("SaveAchFilter") == null);

				_app.OpenTile("ACH Filters");
				var filters = Until(() => Tree().OfType<AchPosPayPreAuthItemsMasterDetailView>().FirstOrDefault());
				// The list as shown: its rows, grouped by account.
				var saved = Until(() => Tree().OfType<ListView>().Where(l => In(l, filters)).SelectMany(l => ((System.Collections.IEnumerable)l.ItemsSource)
					.Cast<System.Collections.IEnumerable>().SelectMany(g => g.Cast<AchPosPayPreAuthItem>()))
					.FirstOrDefault(p => p.Company.Id == item.Company.Id && p.Account.Key == item.Account.Key));
				// The saved row is matched by the paid item's company and account, and a new
				// filter is expected to be InReview.
				Assert.Equal(AchPosPayPreAuthItemStatusEnum.InReview, saved.Status.Id);
				Assert.Equal(item.Company.Name, saved.Company.Name);
			}
			finally
			{
				// Logging out in finally still runs when an assertion fails, which leaves the
				// sign-on screen for the next test.
				_app.LogOut();
			}
		}
			[Fact]
		public void CreatesADepositWithOneItemWithFrontAndBackImagesRefusedFirstWithoutTheBackThenApprovesAndCompletesIt()
		{
			_app.SignedOn();
			try
			{
				_app.OpenTile("Remote Deposit");
				var deposits = Until(() => Tree().OfType<CheckDepositItemsMasterDetailView>().FirstOrDefault());
				var list = (CheckDepositItemsViewModel)deposits.Master.ViewModel;
				// The pickers below are filled from list.InitialData, so its loading must finish
				// first.
				Until(() => list.DidInit && !list.IsBusy && !list.InitialDataFailed);

				// New deposit: + , then location and account, Save.
				Tap(Until(() => Tree().OfType<Label>().FirstOrDefault(l => In(l, deposits) && AutomationProperties.GetName(l) == "Add")));
				var location = Until(() => Find<ListViewPicker>("LocationsPicker"));
				OnMain(() => location.SelectedItem = list.InitialData.Locations.First());
				OnMain(() => Find<ListViewPicker>("AccountsPicker").SelectedItem = list.InitialData.Locations.First().Accounts.First());
				TapText("Save");

				// The item form opens by itself; the front is captured, Save is refused for the missing back.
				var amount = Until(() => Find<MoneyEntry>("AmountEntry"));
				var item = (CheckDepositItemAddEditViewModel)((CheckDepositItemAddEditView)Until(() => Tree().OfType<CheckDepositItemAddEditView>().FirstOrDefault())).ViewModel;
				OnMain(() => amount.Amount = 125.50m);
				Tap(Find<CheckDepositImageView>("FrontImage"));
				// Capture is done when the image is set and the camera page has left the visible
				// tree.
				Until(() => item.CheckImageFront != null && !Tree().OfType<Shared.Core.Pages.CameraPage>().Any());
				TapText("Save");
				Until(() => Texts().Contains("This field is required"));
				// A null key shows that the item was not saved while the back image was missing.
				Assert.Null(OnMain(() => item.CheckDepositItem.Key));

				Tap(Find<CheckDepositImageView>("BackImage"));
				Until(() => item.CheckImageBack != null && !Tree().OfType<Shared.Core.Pages.CameraPage>().Any());
				TapText("Save");
				var detail = (CheckDepositItemsDetailViewModel)deposits.Detail.ViewModel;
				// The probe returns null until the selected deposit has loaded its details and
				// holds one item, so Until keeps polling until then.
				var deposit = Until(() => detail.SelectedItem is CheckDeposit d && d.DetailsLoaded && d.TotalItems == 1 ? d : null);
				Assert.Equal(125.50m, deposit.TotalAmount);

				TapText("Approve");
				// Each status change is awaited before the next tap, because Complete follows
				// Processing.
				Until(() => deposit.Status.Id == CheckDepositStatusEnum.Processing);
				TapText("Complete");
				Until(() => deposit.Status.Id == CheckDepositStatusEnum.Complete);
			}
			finally
			{
				_app.LogOut();
			}
		}
	}
}
