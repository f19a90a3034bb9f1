using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Shared.Core.Views;
using Xamarin.Forms;
using Xunit;
using static LORVAZO.Tests.AppFixture;

namespace LORVAZO.Tests
{
	[Collection("App")]
	public class ExploreI
	{
		readonly AppFixture _app;
		public ExploreI(AppFixture app) => _app = app;
		static void Log(string s) => File.AppendAllText("/tmp/I/explore.log", DateTime.Now.ToString("HH:mm:ss ") + s + "\n");
		static Shared.Core.Controls.LayoutManager LM() => Tree().OfType<Shared.Core.Controls.LayoutManager>().First();
		static string Screen() => string.Join(" | ", OnMain(Texts));
		static Android.Webkit.WebView Web(HybridWebView v) => (Xamarin.Forms.Platform.Android.Platform.GetRenderer(v) as Shared.Droid.Renderers.HybridWebViewRenderer)?.Control;
		static void Step(string name, Action a) { try { a(); Log("OK   " + name); } catch (Exception e) { Log("FAIL " + name + ": " + e.Message.Split('\n')[0]); Log("     screen: " + Screen()); } }
		string State() { lock (_app.Server.State.Sync) return System.Text.Json.JsonSerializer.Serialize(new { _app.Server.State.SignOns, Sessions = _app.Server.State.Sessions.Values.Select(x => new { x.Id, U = x.User?["SignOnName"]?.ToString(), x.Ended, x.KnownDevice }) }); }

		[Fact]
		public void Explore()
		{
			File.WriteAllText("/tmp/I/explore.log", "");
			Log("start screen: " + Screen());
			Log("   SafeArea signed off: " + OnMain(() => Application.Current.Resources["SafeAreaColor"]));
			Step("ads shown", () => Until(() => Tree().OfType<Image>().Count(i => i.GestureRecognizers.Count > 0) > 0, 20));
			Step("cust service modal", () =>
			{
				TapText("CUSTOMER SERVICE");
				var w = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault());
				Log("   modal uri " + OnMain(() => w.Source));
				Until(() => Web(w)?.PageHtml != null, 20);
				Log("   html: " + Web(w).PageHtml.Substring(0, Math.Min(300, Web(w).PageHtml.Length)).Replace("\n", " "));
				Log("   screen: " + Screen());
				OnMain(() => LM().HidePanel(Shared.Core.Controls.ViewTarget.Modal));
				Until(() => !Tree().OfType<HybridWebView>().Any(), 10);
			});
			Step("disabled until 3 chars", () =>
			{
				Type("UserNameEntry", "jdoe"); Type("PasswordEntry", "ab");
				Thread.Sleep(300);
				Assert.False(OnMain(() => Find<Button>("SignInButton").IsEnabled));
				Type("PasswordEntry", "abc");
				Until(() => Find<Button>("SignInButton").IsEnabled, 5);
			});
			Step("wrong password", () =>
			{
				_app.SignOn("jdoe", "wrong!!");
				var msg = AnswerAlert(true);
				Log("   alert: " + msg + "; pwd='" + OnMain(() => Find<Entry>("PasswordEntry").Text) + "'");
			});
			Step("good password", () =>
			{
				_app.SignOn("jdoe", "Passw0rd!");
				Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
				var w = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault(), 30);
				Log("   main uri " + OnMain(() => w.Source));
				Thread.Sleep(2000); Log("   url now: " + Web(w)?.Url + " screen " + Screen());
				Until(() => Web(w)?.PageHtml != null && w.Status == Shared.Core.Models.HybridWebViewStatus.Navigated, 30);
				Log("   html: " + Web(w).PageHtml.Substring(0, Math.Min(300, Web(w).PageHtml.Length)).Replace("\n", " "));
				Log("   state: " + State());
				Log("   screen: " + Screen());
			});
			Log("   SafeArea signed on: " + OnMain(() => Application.Current.Resources["SafeAreaColor"]));
			Step("menu tiles", () =>
			{
				OnMain(() => LM().ToggleMenu());
				Until(() => Tree().OfType<MenuView>().Any(), 10);
				Thread.Sleep(500);
				Log("   menu screen: " + Screen());
			});
			Step("native tile", () =>
			{
				TapText("DECISIONS");
				Until(() => Tree().OfType<PosPayDecisionItemsMasterDetailView>().Any(), 20);
			});
			Step("web tile", () =>
			{
				_app.OpenTile("ACCOUNT ACTIVITY");
				var w = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault(x => x.Source != null && x.Source.Contains("activity")), 20);
				Until(() => Web(w)?.PageHtml != null, 20);
				Log("   html: " + Web(w).PageHtml.Substring(0, Math.Min(200, Web(w).PageHtml.Length)).Replace("\n", " "));
			});
			Step("bridge hybrid://ShowToast", () =>
			{
				var w = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault());
				Log("   override: " + OnMain(() => w.OverridePageLoad("hybrid://jsshowtoast?msg=Hello")));
				Until(() => Texts().Contains("Hello"), 10);
			});
			Step("log out", () =>
			{
				_app.OpenTile("LOG OUT");
				Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 30);
				Thread.Sleep(1000);
				Log("   state: " + State());
				Until(() => Tree().OfType<Image>().Count(i => i.GestureRecognizers.Count > 0) > 0, 20);
				Log("   ad shown after logout");
			});
			Step("second sign on sends stored attributes", () =>
			{
				_app.SignOn("jdoe", "Passw0rd!");
				Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
				Thread.Sleep(500);
				Log("   state: " + State());
			});
			Step("checksession timeout", () =>
			{
				lock (_app.Server.State.Sync) foreach (var x in _app.Server.State.Sessions.Values) x.Ended = true;
				Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 45);
			});
			Step("resume after 2 minutes", () =>
			{
				_app.SignOn("jdoe", "Passw0rd!");
				Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
				OnMain(() => Application.Current.SendSleep());
				typeof(Shared.Core.App).GetField("_pausedDateUtc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Shared.Core.App.Current, DateTime.UtcNow.AddMinutes(-3));
				OnMain(() => Application.Current.SendResume());
				Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 20);
				Thread.Sleep(500);
				Log("   state: " + State());
			});
			Step("sign on tasks", () =>
			{
				_app.SignOn("ttasker", "Tasks#2025");
				var w = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault(x => x.Source != null && x.Source.Contains("SignOnTasks")), 30);
				Until(() => Web(w)?.PageHtml != null, 20);
				Log("   html: " + Web(w).PageHtml.Substring(0, Math.Min(300, Web(w).PageHtml.Length)).Replace("\n", " "));
				Log("   modal stack: " + OnMain(() => Application.Current.MainPage.Navigation.ModalStack.Count) + " screen: " + Screen());
				OnMain(() => LM().HandleBridgeRequest(new Shared.Core.Models.BridgeActionTask(Shared.Core.Models.BridgeAction.Logout)));
				Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 20);
			});
			Step("session locked page", () =>
			{
				_app.SignOn("jdoe", "Passw0rd!");
				Until(() => Shared.Core.App.Current.Session.IsAuthenticated, 60);
				var w = Until(() => Tree().OfType<HybridWebView>().FirstOrDefault(x => x.Status == Shared.Core.Models.HybridWebViewStatus.Navigated), 30);
				Log("   override: " + OnMain(() => w.OverridePageLoad("https://app.customer.example/mobilev2/core/common/sessionlocked.aspx")));
				Log("   alert: " + AnswerAlert(true));
				Until(() => Find<Entry>("UserNameEntry") != null && !Shared.Core.App.Current.Session.IsAuthenticated, 20);
			});
			Step("maintenance", () =>
			{
				lock (_app.Server.State.Sync) _app.Server.State.Seed["MaintenanceStatus"] = -1;
				OnMain(() => LM().HandleBridgeRequest(new Shared.Core.Models.BridgeActionTask(Shared.Core.Models.BridgeAction.Login)));
				Thread.Sleep(3000);
				Log("   screen: " + Screen());
				lock (_app.Server.State.Sync) _app.Server.State.Seed["MaintenanceStatus"] = 0;
			});
		}
	}
}
