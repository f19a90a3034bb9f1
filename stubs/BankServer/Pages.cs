// Stand-in for the bank's mobile API server (not the real server): the plain HTML pages the app's web
// view loads (landing page, sign-on tasks, the menu's web tiles, documents), built from the state.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static BankServer.BankState;

namespace BankServer
{
    public static class Pages
    {
        static string H(string s) => WebUtility.HtmlEncode(s ?? "");

        static IResult Html(string title, string body) => Results.Content(
            $"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width\"><title>{H(title)}</title></head>\n<body>\n<h1>{H(title)}</h1>\n{body}\n</body></html>\n",
            "text/html", Encoding.UTF8);

        /// <summary>A page for signed-on users; without a live session the web view is sent to the time-out path.</summary>
        static void Page(RouteGroupBuilder g, BankState s, string pattern, bool signedOn, Func<HttpContext, JsonObject, IResult> build) =>
            g.MapMethods(pattern, new[] { "GET", "POST" }, (HttpContext c) =>
            {
                lock (s.Sync)
                {
                    var session = s.Find(c);
                    if (signedOn && session?.User == null) return Results.Redirect(s.AppPath + "/auth/timeout");
                    if (session != null) session.LastSeen = DateTime.UtcNow;
                    return build(c, session?.User);
                }
            });

        public static void Map(RouteGroupBuilder g, BankState s)
        {
            string app = s.AppPath;
            Page(g, s, "/account/index", true, (c, u) =>
            {
                int undecided = Arr(s.Seed, "PosPay.DecisionItems").Count(i => Has(u, "PosPay") && Sees(u, i["Account"]) && Int(i, "Decision.Id") == s.E("PosPayDecisionItemStatus", "Undecided"));
                int ach = Arr(s.Seed, "AchPosPay.DecisionItems").Count(i => Has(u, "AchPosPay") && Sees(u, i["Account"]) && Int(i, "Decision.Id") == s.E("AchPosPayDecisionItemStatusEnum", "Undecided"));
                var rows = string.Concat(s.UserAccounts(u).Select(a =>
                    $"<tr><td>{H(Str(a, "Name"))}</td><td>x{H(Str(a, "EndingDigits"))}</td><td class=\"balance\">{Dec(a, "Balance"):N2}</td></tr>\n"));
                return Html("Accounts", $"<p id=\"welcome\">Welcome, {H(Str(u, "FirstName"))} {H(Str(u, "LastName"))}</p>\n<table id=\"accounts\">\n{rows}</table>\n" +
                    $"<ul>\n<li><a href=\"{app}/pospay/decisionitems\">{undecided} Positive Pay exceptions to decide</a></li>\n" +
                    $"<li><a href=\"{app}/achpospay/decisionitems\">{ach} ACH exceptions to decide</a></li>\n" +
                    $"<li><a href=\"{app}/user/dailysummary\">Daily summary</a></li>\n</ul>");
            });
            Page(g, s, "/account/activity", true, (c, u) =>
            {
                var done = Arr(s.Seed, "PosPay.DecisionItems").Where(i => Sees(u, i["Account"]) && Int(i, "Decision.Id") != s.E("PosPayDecisionItemStatus", "Undecided"))
                    .Select(i => $"<tr><td>Check {H(Str(i, "CheckNumber"))}</td><td>{Dec(i, "Amount"):N2}</td><td>{H(Str(i, "Decision.Label"))}</td></tr>\n")
                    .Concat(Arr(s.Seed, "AchPosPay.DecisionItems").Where(i => Sees(u, i["Account"]) && Int(i, "Decision.Id") != s.E("AchPosPayDecisionItemStatusEnum", "Undecided"))
                    .Select(i => $"<tr><td>ACH {H(Str(i, "Company.Name"))}</td><td>{Dec(i, "Amount"):N2}</td><td>{H(Str(i, "Decision.Label"))}</td></tr>\n"));
                return Html("Account Activity", $"<table id=\"activity\">\n{string.Concat(done)}</table>");
            });
            Page(g, s, "/SignOnTasks.aspx", true, (c, u) =>
            {
                if (c.Request.Query["complete"] == "1") { u["SignOnTasks"] = new JsonArray(); return Html("Sign-On Tasks", $"<p>Your sign-on tasks are complete.</p>\n<a id=\"landing\" href=\"{app}/account/index\">Continue</a>"); }
                var tasks = string.Concat(Values(u, "SignOnTasks").Select(t => $"<li>{H(t.ToString())}</li>\n"));
                return Html("Sign-On Tasks", $"<ul id=\"tasks\">\n{tasks}</ul>\n<a id=\"continue\" href=\"{app}/SignOnTasks.aspx?complete=1\">I agree, continue</a>");
            });
            Page(g, s, "/docs/viewdocument", false, (c, u) =>
            {
                var doc = At(s.Seed, "Documents." + c.Request.Query["name"]);
                if (doc == null) return Results.NotFound();
                return Html(Str(doc, "Title"), string.Concat(Values(doc, "Paragraphs").Select(p => $"<p>{H(p.ToString())}</p>\n")) + $"<p>Call <a href=\"tel:{H(Str(s.Seed, "CustomerServiceNumber"))}\">{H(Str(s.Seed, "CustomerServiceNumber"))}</a></p>");
            });
            Page(g, s, "/ExternalContent/AppInfo", false, (c, u) => { string nm = c.Request.Query["nm"]; return Html("Get the App", $"<p>{H(nm)} is not installed on this device.</p>\n<a id=\"store\" href=\"market://details?id={H(Uri.EscapeDataString(nm ?? ""))}\">Get it from the app store</a>"); });
            Page(g, s, "/Content/DiagnosticsContentTest.html", false, (c, u) => Html("Diagnostics", $"<p id=\"served\">Content served {Now}</p>"));
        }
    }
}
