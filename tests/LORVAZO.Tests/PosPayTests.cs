/*
 * Runs end-to-end UI tests of the Positive Pay screens. They drive the running app through
 * AppFixture helpers and then read the bank server's stored seed data to confirm what the app
 * sent. One test views a check image, pays one undecided decision item and returns another with a
 * reason. The other adds an issued check: it is first refused for a missing amount and date, then
 * saved and approved. Each test signs on first and logs out in finally, so the next test sharing
 * the fixture starts signed out.
 */
using System;
using System.Linq;
using BankServer;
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
	/// xUnit shares the AppFixture across every class in the "App" collection and does not run
	/// those classes in parallel.
	/// </summary>
	[Collection("App")]
	public class PosPayTests
	{
		readonly AppFixture _app;

		public PosPayTests(AppFixture app) => _app = app;

		/// <summary>A field of the item the server stores under area, found by its key or check number.</summary>
		string Stored(string area, string key, string path)
		{
			// The lookup holds the state's Sync lock, so it does not interleave with other holders
			// of that lock.
			lock (_app.Server.State.Sync)
				return BankState.Str(BankState.Arr(_app.Server.State.Seed, area).FirstOrDefault(i => BankState.Str(i, "Key") == key || BankState.Str(i, "CheckNumber") == key), path);
		}

		[Fact]
		public void PaysOneItemAndReturnsAnotherWithAReasonAndSeesBothStored()
		{
			_app.SignedOn();
			try
			{
				_app.OpenTile("Decisions");
				var view = Until(() => Tree().OfType<PosPayDecisionItemsMasterDetailView>().FirstOrDefault());
				var list = (PosPayDecisionItemsViewModel)view.Master.ViewModel;
				var rows = Until(() => Tree().OfType<ListView>().FirstOrDefault(l => In(l, view)));
				// Picks two undecided items that offer actions. The pattern yields the list only
				// when it holds exactly two, and null otherwise, so the wait continues while the
				// list is still filling.
				var items = Until(() => list.ItemsSource.Where(i => i.Decision.Id == PosPayDecisionItemStatus.Undecided && i.Actions != 0).Take(2).ToList() is var l && l.Count == 2 ? l : null);
				// This is the baseline count; after one pay and one return it must be two lower.
				var remaining = OnMain(() => list.RemainingCount);

				// A row opens its card in the carousel; Pay decides it.
				TapRow(rows, items[0]);

				// Its check image, tapped, opens full-screen from the images already loaded; the spinner goes once it shows.
				var image = Until(() => Tree().OfType<CheckImageView>().FirstOrDefault(c => c.Item == items[0] && !c.ViewModel.IsBusy));
				// In(...) limits the search to this card, so the image of another card in the
				// carousel is not tapped.
				Tap(Until(() => Tree().OfType<Image>().FirstOrDefault(i => i.AutomationId == "CheckImage" && In(i, image))));
				var full = Until(() => Tree().OfType<CheckImageView>().FirstOrDefault(c => c.IsFullView));
				Until(() => !full.ViewModel.IsBusy);
				Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(b => b.AutomationId == "CloseCheckImage" && In(b, full))));
				// The full-screen view has to leave the tree before the card's Pay button is
				// looked up.
				Until(() => !Tree().Contains(full));

				// Matching on BindingContext picks the Pay button of items[0]'s card, not one on a
				// neighbouring card.
				Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(b => b.AutomationId == "PayButton" && b.BindingContext == items[0])));
				Until(() => Texts().Contains("Item successfully marked as paid") && items[0].Decision.Id == PosPayDecisionItemStatus.Pay);

				// Back to the list, the second row, Return with a reason from the sheet.
				Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(b => b.AutomationId == "BackButton" && In(b, view))));
				// Back must show the master and hide the detail before the second row is tapped.
				Until(() => view.Master.IsShowing && !((View)view.Detail).IsVisible);
				TapRow(rows, items[1]);
				Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(b => b.AutomationId == "ReturnButton" && b.BindingContext == items[1])));
				// The "Stop payment" reason is stored on the server under the key SP.
				ChooseAction("Stop payment");
				Until(() => Texts().Contains("Item successfully marked as returned") && items[1].Decision.Id == PosPayDecisionItemStatus.Return);

				Assert.Equal(remaining - 2, OnMain(() => list.RemainingCount));
				Assert.Equal("Pay", Stored("PosPay.DecisionItems", items[0].Key, "Decision.Key"));
				Assert.Equal("Return", Stored("PosPay.DecisionItems", items[1].Key, "Decision.Key"));
				Assert.Equal("SP", Stored("PosPay.DecisionItems", items[1].Key, "ReturnReason.Key"));
			}
			finally
			{
				_app.LogOut();
			}
		}

		[Fact]
		public void AddsAnIssuedCheckDatedTodayAfterOneRefusedAttemptWithNoAmountOrDateAndApprovesIt()
		{
			_app.SignedOn();
			try
			{
				_app.OpenTile("Issued Items");
				var view = Until(() => Tree().OfType<PosPayIssuedItemsMasterDetailView>().FirstOrDefault());
				var list = (PosPayIssuedItemsViewModel)view.Master.ViewModel;
				// The list must have loaded items and stopped being busy before the Add label is
				// tapped.
				Until(() => list.DidInit && !list.IsBusy && list.ItemsSource.Any());

				// + opens the Issued form; everything but the amount and the date is filled in.
				Tap(Until(() => Tree().OfType<Label>().FirstOrDefault(l => In(l, view) && AutomationProperties.GetName(l) == "Add")));
				var form = Until(() => Tree().OfType<PosPayIssuedItemAddEditView>().FirstOrDefault());
				Until(() => form.ViewModel.AccountsSource.Any());
				// All three fields are set in one main-thread call, leaving the amount and the
				// date empty.
				OnMain(() =>
				{
					Tree().OfType<ListViewPicker>().First(p => In(p, form)).SelectedItem = form.ViewModel.AccountsSource.First();
					Tree().OfType<Entry>().First(e => In(e, form) && e.Placeholder == "check #").Text = "77001";
					Tree().OfType<Entry>().First(e => In(e, form) && e.Placeholder == "enter payee line 1").Text = "Fabrikam";
				});
				TapText("Save");
				// The two required-field messages belong to the amount and the date. The next line
				// confirms nothing was stored for check 77001.
				Until(() => Texts().Count(t => t == "This field is required") == 2);
				Assert.Null(Stored("PosPay.IssuedItems", "77001", "Key"));

				// The date picker opens on today, and today is picked.
				PickDate(Until(() => Tree().OfType<NullableDatePicker>().FirstOrDefault(p => In(p, form))), DateTime.Today);
				OnMain(() => Tree().OfType<MoneyEntry>().First(e => In(e, form)).Text = "250.75");
				TapText("Save");
				Until(() => Texts().Contains("Item successfully created") && !Tree().Contains(form));
				var row = Until(() => list.ItemsSource.FirstOrDefault(i => i.CheckNumber == "77001"));
				// A newly created check appears with the InReview summary status.
				Assert.Equal(PosPayIssuedItemSummaryStatusEnum.InReview, row.SummaryStatus.Id);

				// Its row opens the item card; Approve.
				TapRow(Until(() => Tree().OfType<ListView>().FirstOrDefault(l => In(l, view))), row);
				// The detail must hold this item as its selected context before Approve is tapped,
				// or the approval could apply to another item.
				Until(() => (((PosPayIssuedItemsDetailViewModel)view.Detail.ViewModel).SelectedItemContext as PosPayIssuedItem)?.Key == row.Key);
				TapText("Approve");
				Until(() => Texts().Contains("Item successfully approved") && row.SummaryStatus.Id == PosPayIssuedItemSummaryStatusEnum.ReadyForProcessing);

				Assert.Equal("250.75", Stored("PosPay.IssuedItems", row.Key, "Amount"));
				// The server stores the date as today at midnight, in the yyyy-MM-ddT00:00:00
				// form.
				Assert.Equal(DateTime.Today.ToString("yyyy-MM-ddT00:00:00"), Stored("PosPay.IssuedItems", row.Key, "ItemDate"));
				// On the server the item carries the Approved enum value, while the list shows the
				// ReadyForProcessing summary status.
				Assert.Equal(_app.Server.State.E("PosPayIssuedItemStatusEnum", "Approved").ToString(), Stored("PosPay.IssuedItems", row.Key, "Status"));
			}
			finally
			{
				_app.LogOut();
			}
		}
	}
}
