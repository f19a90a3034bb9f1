using System;
using System.Linq;
using System.Threading;
using Shared.Core.Controls;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Shared.Core.Views;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;
using static LORVAZO.Tests.AppFixture;

namespace LORVAZO.Tests
{
	[Collection("App")]
	public class ExploreF
	{
		readonly AppFixture _app; readonly L _o;
		public ExploreF(AppFixture app, ITestOutputHelper o) { _app = app; _o = new L(o); }
		class L { readonly ITestOutputHelper o; public L(ITestOutputHelper o) { this.o = o; } public void WriteLine(string s) { o.WriteLine(s); System.IO.File.AppendAllText("/tmp/f/log.txt", s + "\n"); } }
		void Dump(string what) { Thread.Sleep(2000); _o.WriteLine("== " + what + ": " + string.Join(" | ", OnMain(Texts))); }
		static bool In(Element element, Element ancestor) => element != null && (element == ancestor || In(element.Parent, ancestor));

		static void TapRow(ListView lv, object item) => OnMain(() =>
		{
			var groups = ((System.Collections.IEnumerable)lv.ItemsSource).Cast<System.Collections.IList>().ToList();
			var g = groups.FindIndex(x => x.Contains(item));
			((IListViewController)lv).NotifyRowTapped(g, groups[g].IndexOf(item), null);
		});

		[Fact]
		public void ExploreIssued()
		{
			try {
			if (!OnMain(() => Shared.Core.App.Current.Session.IsAuthenticated)) _app.SignOn("jdoe", "Passw0rd!");
			Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
			_app.OpenTile("Issued Items");
			var md = Until(() => Tree().OfType<PosPayIssuedItemsMasterDetailView>().FirstOrDefault());
			var list = (PosPayIssuedItemsViewModel)md.Master.ViewModel;
			Until(() => list.DidInit && !list.IsBusy && list.ItemsSource.Count > 0);
			Dump("issued");
			_o.WriteLine($"items={OnMain(() => list.ItemsSource.Count)} total={list.TotalCount} remaining={list.RemainingCount} filter={string.Join(",", list.SearchModel.Filter.Status)} types={list.SearchModel.Filter.ItemTypes}");
			var add = Until(() => Tree().OfType<Label>().FirstOrDefault(l => In(l, md) && AutomationProperties.GetName(l) == "Add"));
			Tap(add);
			var form = Until(() => Tree().OfType<PosPayIssuedItemAddEditView>().FirstOrDefault());
			var vm = form.ViewModel;
			Until(() => vm.AccountsSource.Count > 0 && vm.IssuedItem != null);
			Dump("form");
			var picker = Until(() => Tree().OfType<ListViewPicker>().FirstOrDefault(p => In(p, form)));
			OnMain(() => picker.SelectedItem = vm.AccountsSource.First());
			OnMain(() => Tree().OfType<Entry>().First(e => In(e, form) && e.Placeholder == "check #").Text = "77001");
			OnMain(() => Tree().OfType<NullableDatePicker>().First(e => In(e, form)).Date = DateTime.Today.AddDays(-1));
			OnMain(() => Tree().OfType<Entry>().First(e => In(e, form) && e.Placeholder == "enter payee line 1").Text = "Fabrikam");
			TapText("Save");
			Thread.Sleep(1000);
			Dump("refused");
			_o.WriteLine($"key={vm.IssuedItem.Key}");
			OnMain(() => Tree().OfType<MoneyEntry>().First(e => In(e, form)).Text = "250.75");
			TapText("Save");
			Until(() => Texts().Contains("Item successfully created"));
			Until(() => !Tree().OfType<PosPayIssuedItemAddEditView>().Any());
			var row = Until(() => list.ItemsSource.FirstOrDefault(i => i.CheckNumber == "77001"));
			_o.WriteLine($"row key={row.Key} type={row.ItemType.Id} status={row.SummaryStatus.Id} items={list.ItemsSource.Count}");
			var lv = Until(() => Tree().OfType<ListView>().FirstOrDefault(l => In(l, md)));
			TapRow(lv, row);
			var detail = (PosPayIssuedItemsDetailViewModel)md.Detail.ViewModel;
			Until(() => (detail.SelectedItemContext as PosPayIssuedItem)?.Key == row.Key);
			Dump("detail");
			TapText("Approve");
			Until(() => Texts().Contains("Item successfully approved"));
			Dump("approved");
			_o.WriteLine($"row status={row.SummaryStatus.Id} ctx={((PosPayIssuedItem)detail.SelectedItemContext).Status.Id}");
			var stored = OnMain(() => BankServer.BankState.Arr(_app.Server.State.Seed, "PosPay.IssuedItems").Where(i => (string)i["CheckNumber"] == "77001").Select(i => i.ToJsonString()).ToList());
			foreach (var x in stored) _o.WriteLine(x);
			} finally {
				_o.WriteLine("tracked: " + string.Join("\n", Microsoft.AppCenter.Crashes.Crashes.TrackedErrors.Select(e => e.Key.ToString()).Where(e => !e.Contains("Connection refused"))));
			}
		}

		[Fact]
		public void ExploreDecisions()
		{
			try {
			_app.SignOn("jdoe", "Passw0rd!");
			Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
			Dump("signed on");
			OnMain(() => Tree().OfType<Shared.Core.Controls.LayoutManager>().First().ToggleMenu());
			Dump("menu");
			_o.WriteLine(OnMain(() => string.Join(";", Tree().Where(e => (e as Label)?.Text?.Contains("DECISIONS") == true || (e as Label)?.FormattedText?.ToString()?.Contains("DECISIONS") == true).Select(e => e.GetType().Name + "[" + ((Label)e).Text + "]"))));
			_app.OpenTile("Decisions");
			var md = Until(() => Tree().OfType<PosPayDecisionItemsMasterDetailView>().FirstOrDefault());
			var list = (PosPayDecisionItemsViewModel)md.Master.ViewModel;
			Dump("decisions");
			_o.WriteLine($"items={OnMain(() => list.ItemsSource.Count)} total={list.TotalCount} remaining={list.RemainingCount}");
			var lv = Until(() => Tree().OfType<ListView>().FirstOrDefault(l => In(l, md)));
			var detail = (PosPayDecisionItemsDetailViewModel)md.Detail.ViewModel;
			var a = OnMain(() => list.ItemsSource.First(i => i.Decision.Id == PosPayDecisionItemStatus.Undecided && i.Account.Key == "A1"));
			var b = OnMain(() => list.ItemsSource.Last(i => i.Decision.Id == PosPayDecisionItemStatus.Undecided && i.Account.Key == "A2"));
			_o.WriteLine($"a={a.Key} b={b.Key} actions={a.Actions} img={a.ImageKey}");
			TapRow(lv, a);
			Dump("detail a");
			_o.WriteLine($"detail sel={detail.SelectedItem?.Key} pos={detail.Position} status={detail.Status?.IsDecisionWindowOpen}");
			var pay = Until(() => Tree().OfType<Button>().FirstOrDefault(x => x.AutomationId == "PayButton" && x.BindingContext == a));
			Tap(pay);
			Until(() => Texts().Contains("Item successfully marked as paid"));
			Until(() => a.Decision.Id == PosPayDecisionItemStatus.Pay);
			Dump("paid a");
			_o.WriteLine($"remaining={list.RemainingCount} detailRemaining={detail.RemainingCount}");
			var before = OnMain(() => _app.Server.State.Requests.Count);
			Tap(pay);
			Thread.Sleep(1000);
			_o.WriteLine($"requests after second pay: {OnMain(() => _app.Server.State.Requests.Count) - before}");
			// image
			var img = Until(() => Tree().OfType<CheckImageView>().FirstOrDefault(v => v.Item == a));
			_o.WriteLine($"img src={img.ViewModel.ImageSource?.Key} busy={img.ViewModel.IsBusy}");
			Tap(Tree().OfType<FFImageLoading.Forms.CachedImage>().First(c => In(c, img)));
			var full = Until(() => Tree().OfType<CheckImageView>().FirstOrDefault(v => v.IsFullView));
			Thread.Sleep(1000);
			_o.WriteLine($"full front={full.ViewModel.IsFront} src={full.ViewModel.ImageSource?.Key} busy={full.ViewModel.IsBusy}");
			Tap(Tree().OfType<FFImageLoading.Forms.CachedImage>().First(c => In(c, full)));
			Thread.Sleep(1000);
			_o.WriteLine($"full front={full.ViewModel.IsFront} src={full.ViewModel.ImageSource?.Key} busy={full.ViewModel.IsBusy}");
			TapText("Close");
			Until(() => !Tree().OfType<CheckImageView>().Any(v => v.IsFullView));
			// back and return b
			Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(x => x.AutomationId == "BackButton" && In(x, md))));
			Until(() => md.Master.IsShowing && !((View)md.Detail).IsVisible);
			TapRow(lv, b);
			Thread.Sleep(1500);
			_o.WriteLine(OnMain(() => $"after tap b: lvSel={((PosPayDecisionItem)lv.SelectedItem)?.Key} masterSel={list.SelectedItem?.Key} detailSel={detail.SelectedItem?.Key} pos={detail.Position} idx={detail.ItemsSource.IndexOf(b)} carousel={string.Join(",", Tree().OfType<CarouselView.FormsPlugin.Abstractions.CarouselViewControl>().Select(c => c.Position.ToString()))}"));
			var ret = Until(() => Tree().OfType<Button>().FirstOrDefault(x => x.AutomationId == "ReturnButton" && x.BindingContext == b));
			Tap(ret);
			ChooseAction("Stop payment");
			Until(() => Texts().Contains("Item successfully marked as returned"));
			Until(() => b.Decision.Id == PosPayDecisionItemStatus.Return);
			Dump("returned b");
			var stored = OnMain(() => BankServer.BankState.Arr(_app.Server.State.Seed, "PosPay.DecisionItems").Where(i => (string)i["Key"] == a.Key || (string)i["Key"] == b.Key).Select(i => i.ToJsonString()).ToList());
			foreach (var x in stored) _o.WriteLine(x);
			Tap(Until(() => Tree().OfType<Button>().FirstOrDefault(x => x.AutomationId == "BackButton" && In(x, md))));
			Thread.Sleep(2000);
			_o.WriteLine($"after back remaining={list.RemainingCount} items={list.ItemsSource.Count}");
			OnMain(() => list.RefreshSearchResultsCommand.Execute(null));
			Thread.Sleep(2000);
			_o.WriteLine($"after refresh remaining={list.RemainingCount} items={list.ItemsSource.Count} hasA={list.ItemsSource.Any(i => i.Key == a.Key)}");
			} finally {
				_o.WriteLine("tracked: " + string.Join("\n", Microsoft.AppCenter.Crashes.Crashes.TrackedErrors.Select(e => e.Key.ToString())));
			}
		}
	}
}
