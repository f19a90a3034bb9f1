// Stand-in for the bank's mobile API server (not the real server): the endpoints the app's jobs call.
// Session and device calls answer in the {Status, Data} envelope; the business REST calls answer with
// bare JSON, and errors as {Message, Details} with a non-2xx status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static BankServer.BankState;

namespace BankServer
{
    public sealed class Req
    {
        public HttpContext Http; public BankState S; public Session Session; public JsonNode Body;
        public JsonObject User => Session?.User;
        public string R(string name) => Http.Request.RouteValues[name]?.ToString();
        public string Q(string name) => Http.Request.Query[name].ToString();
        public int Take
        {
            get
            {
                int t = Int(Body, "PagerInfo.Take"); if (t == 0) t = Int(Body, "PagerInfo.PageSize");
                if (t == 0 && !int.TryParse(Q("Take"), out t)) int.TryParse(Q("PageSize"), out t);
                return t > 0 ? t : 15;
            }
        }
        public int Skip
        {
            get
            {
                if (At(Body, "PagerInfo.Skip") is JsonValue v && v.GetValueKind() == JsonValueKind.Number) return v.GetValue<int>();
                if (int.TryParse(Q("Skip"), out var q)) return q;
                int page = Int(Body, "PagerInfo.Page"); if (page == 0) int.TryParse(Q("Page"), out page);
                return page > 1 ? (page - 1) * Take : 0;
            }
        }
    }

    public static partial class Api
    {
        static readonly JsonNodeOptions NodeOpts = new JsonNodeOptions { PropertyNameCaseInsensitive = true };

        public static void Map(WebApplication app, BankState s)
        {
            app.Use(async (c, next) =>
            {
                lock (s.Sync)
                {
                    s.Requests.Add(new JsonObject { ["Method"] = c.Request.Method, ["Host"] = c.Request.Host.Host, ["Path"] = c.Request.Path.Value + c.Request.QueryString, ["Time"] = Now });
                    if (s.Requests.Count > 200) s.Requests.RemoveAt(0);
                }
                await next();
            });
            var g = app.MapGroup(s.AppPath);
            MapSession(g, s);
            MapPosPay(g, s);
            MapIssued(g, s);
            MapAch(g, s);
            MapReturnsAndSummary(g, s);
            MapDeposit(g, s);
            Pages.Map(g, s);
            MapTestState(app, s);
        }

        /// <summary>One endpoint: reads the JSON body, finds the session, runs under the state lock.
        /// rest: the business REST form (needs a signed-on session, errors as {Message, Details}).</summary>
        static void On(RouteGroupBuilder g, BankState s, string verb, string pattern, bool rest, Func<Req, object> h, bool touch = true) =>
            g.MapMethods(pattern, new[] { verb }, async (HttpContext c) =>
            {
                JsonNode body = null;
                var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
                if (!string.IsNullOrWhiteSpace(text)) try { body = JsonNode.Parse(text, NodeOpts); } catch (JsonException) { }
                int status = 200; object result; string json = null;
                lock (s.Sync)
                {
                    var r = new Req { Http = c, S = s, Session = s.Find(c), Body = body };
                    try
                    {
                        if (rest && r.User == null) throw new ApiError(401, "Your session has ended. Please sign on again.");
                        if (r.Session != null && touch) r.Session.LastSeen = DateTime.UtcNow;
                        result = h(r);
                    }
                    catch (ApiError e)
                    {
                        status = e.Status;
                        result = new { e.Message, Details = e.Details?.Select(m => new { Message = m }) };
                    }
                    catch (Exception e)
                    {
                        status = 500; result = new { e.Message };
                    }
                    if (result is not byte[] && result is not IResult) json = JsonSerializer.Serialize(result, Out);
                }
                if (result is byte[] bytes) return Results.Bytes(bytes, "image/png");
                if (result is IResult direct) return direct;
                return Results.Text(json, "application/json", Encoding.UTF8, status);
            });

        static void Rest(RouteGroupBuilder g, BankState s, string verb, string pattern, Func<Req, object> h) => On(g, s, verb, pattern, true, h);

        /// <summary>The {Status, Data} envelope; error gives Success false with the message.</summary>
        static object Env(Req r, object data, string error = null, string newUrl = null, int? status = null) => new
        {
            Status = new
            {
                Success = error == null,
                Status = status ?? (r.User != null ? 25 : 15),
                NewUrl = newUrl,
                MaintenanceStatus = Int(r.S.Seed, "MaintenanceStatus"),
                Messages = error == null ? new object[0] : new object[] { new { Type = "Error", Message = error } },
            },
            Data = data,
        };

        static ApiError NotFound(string what) => new ApiError(404, $"The {what} was not found.");
        static ApiError Invalid(List<string> details) => new ApiError(400, "Please correct the highlighted fields.", details);

        // ---- session, device, menu, marketing, review --------------------------------------

        static void MapSession(RouteGroupBuilder g, BankState s)
        {
            On(g, s, "POST", "/api/Device/IntializeSession", false, r =>
            {
                r.Session ??= s.Open(r.Http);
                r.Session.DeviceId = Str(r.Body, "DeviceNumber") ?? r.Session.DeviceId;
                int maint = Int(s.Seed, "MaintenanceStatus");
                return Env(r, new
                {
                    CookieName = s.CookieName, MaintenanceStatus = maint, MaintenanceText = maint < 0 ? Str(s.Seed, "MaintenanceText") : null,
                    AdditionalHosts = new string[0], FeatureFlags = 0,
                    ReviewPromptDayThreshold = Int(s.Seed, "ReviewPromptDayThreshold"), ReviewPromptDayInterval = Int(s.Seed, "ReviewPromptDayInterval"),
                });
            });

            On(g, s, "POST", "/api/Menu/GetMenu", false, r =>
            {
                if (Bool(s.Seed, "MenuFails")) return Results.StatusCode(503);
                var menu = new JsonArray();
                foreach (var grp in Arr(s.Seed, "Menu.Groups"))
                {
                    var items = Arr(grp, "Items").Where(i => r.User == null ? !Bool(i, "Authenticated")
                        : Str(i, "Permission") == null || Has(r.User, Str(i, "Permission"))).Select(i =>
                        {
                            var o = i.DeepClone().AsObject(); o.Remove("Permission"); return (JsonNode)o;
                        }).ToArray();
                    if (items.Length == 0) continue;
                    var og = grp.DeepClone().AsObject(); og["Items"] = new JsonArray(items); menu.Add(og);
                }
                return Env(r, new JsonObject { ["Groups"] = menu });
            });

            On(g, s, "POST", "/api/Marketing/GetAdImageList", false, r => Env(r, At(s.Seed, "Ads")));

            On(g, s, "POST", "/api/auth/Signon", false, r =>
            {
                var name = Str(r.Body, "SignOnName"); var user = s.FindUser(name);
                var sent = At(r.Body, "Attributes")?.DeepClone() ?? new JsonArray();
                var deviceId = r.Http.Request.Headers["X-Device"].ToString().Split('~')[0];
                var record = new JsonObject { ["SignOnName"] = name, ["Host"] = r.Http.Request.Host.Host, ["DeviceId"] = deviceId, ["Attributes"] = sent.DeepClone(), ["Time"] = Now };
                s.SignOns.Add(record);
                if (user == null || Str(user, "Password") != Str(r.Body, "Password"))
                {
                    record["Success"] = false;
                    r.Session ??= s.Open(r.Http);
                    var msg = string.IsNullOrWhiteSpace(name) || string.IsNullOrEmpty(Str(r.Body, "Password"))
                        ? "Please enter your user ID and password." : "The user ID or password you entered is incorrect.";
                    return Env(r, new { Attributes = new object[0] }, msg, status: 1);
                }
                if (r.Session != null) r.Session.Ended = true;
                r.Session = s.Open(r.Http);
                r.Session.User = user; r.Session.SignOnAttributes = sent; r.Session.DeviceId = deviceId;
                // The device cookie: issued per user and device, flagged Store|Return so the app sends it back.
                var tokens = user["DeviceTokens"] as JsonObject ?? (JsonObject)(user["DeviceTokens"] = new JsonObject());
                var token = Str(tokens, deviceId) ?? (string)(tokens[deviceId] = Guid.NewGuid().ToString("N"));
                r.Session.KnownDevice = (sent as JsonArray)?.OfType<JsonObject>().Any(a => Str(a, "Name") == "DeviceCookie" && Str(a, "Value") == token) == true;
                record["Success"] = true; record["KnownDevice"] = r.Session.KnownDevice;
                var lastLogin = Str(user, "LastLoginUtc");
                user["LastLoginUtc"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                bool tasks = Values(user, "SignOnTasks").Any();
                return Env(r, new
                {
                    InitialPageURL = s.AppPath + "/account/index",
                    UserToken = (string)null, BiometricContinueToken = (string)null, SavedUserName = Str(user, "SignOnName"),
                    LastLoginUtc = lastLogin, FirstName = Str(user, "FirstName"), LastName = Str(user, "LastName"), Service = Str(user, "Service"),
                    SignOnToken = r.Session.Id.Substring(0, 16),
                    Attributes = new object[]
                    {
                        new { Actions = s.E("ApiSignOnIDResponseAttributeAction", "Store|Return"), Name = "DeviceCookie", Value = token },
                        new { Actions = s.E("ApiSignOnIDResponseAttributeAction", "Store"), Name = "LastSignOnHost", Value = r.Http.Request.Host.Host },
                    },
                }, newUrl: tasks ? s.AppPath + "/SignOnTasks.aspx" : null, status: tasks ? 10 : 25);
            });

            On(g, s, "POST", "/api/Auth/CheckSession", false, r =>
                Env(r, new { CheckAfter = r.User == null ? -1 : Int(s.Seed, "CheckAfterSeconds") }), touch: false);

            On(g, s, "POST", "/Api/Auth/SignOut", false, r =>
            {
                if (r.Session != null) r.Session.Ended = true;
                r.Session = null;
                return Env(r, true);
            });

            On(g, s, "POST", "/api/Device/ValidateAdminCode", false, r =>
                r.Q("code") == Str(s.Seed, "AdminCode") ? Env(r, true) : Env(r, false, "Admin code is not correct."));

            On(g, s, "POST", "/api/Device/SendDiagnosticData", false, r =>
            {
                if (r.User == null) return Env(r, null, "Your session has ended. Please sign on again.", status: 14);
                s.Diagnostics.Add(new JsonObject { ["SignOnName"] = Str(r.User, "SignOnName"), ["Time"] = Now, ["Data"] = r.Body?.DeepClone() });
                return Env(r, true);
            });

            On(g, s, "POST", "/api/Review/SendFeedback", false, r =>
            {
                if (string.IsNullOrWhiteSpace(Str(r.Body, "Message"))) return Env(r, false, "Please enter your feedback.");
                s.Feedback.Add(new JsonObject
                {
                    ["SignOnName"] = Str(r.User, "SignOnName"), ["Subject"] = Str(r.Body, "Subject"), ["CategoryID"] = At(r.Body, "CategoryID")?.DeepClone(),
                    ["Message"] = Str(r.Body, "Message"), ["SignonToken"] = Str(r.Body, "SignonToken"), ["Time"] = Now,
                });
                return Env(r, true);
            });

            Rest(g, s, "GET", "/api/account/accountImage/{key}/{face}", r =>
            {
                // Every item's front and back is the one blank placeholder picture.
                if (!new[] { "PosPay.DecisionItems", "Returns.Items" }.Any(a => Arr(s.Seed, a).Any(i => Str(i, "ImageKey") == r.R("key")))) throw NotFound("image");
                return Convert.FromBase64String(Str(s.Seed, "AccountImage"));
            });
        }

        // ---- test diagnostics: read what the app sent; flip maintenance, returns readiness, menu failure; end sessions

        static void MapTestState(WebApplication app, BankState s)
        {
            app.MapGet("/test-state", () =>
            {
                lock (s.Sync)
                    return Results.Text(JsonSerializer.Serialize(new
                    {
                        MaintenanceStatus = Int(s.Seed, "MaintenanceStatus"), ReturnsReady = Bool(s.Seed, "Returns.IsReady"), MenuFails = Bool(s.Seed, "MenuFails"),
                        Sessions = s.Sessions.Values.Select(x => new { x.Id, User = Str(x.User, "SignOnName"), x.Host, x.DeviceId, x.Ended, x.KnownDevice, Attributes = x.SignOnAttributes }),
                        s.SignOns, s.Diagnostics, s.Feedback, s.Requests,
                    }, Out), "application/json");
            });
            app.MapPost("/test-state", async (HttpContext c) =>
            {
                var body = JsonNode.Parse(await new StreamReader(c.Request.Body).ReadToEndAsync(), NodeOpts);
                lock (s.Sync)
                {
                    if (Bool(body, "Reset")) s.Reset();
                    if (At(body, "MaintenanceStatus") != null) s.Seed["MaintenanceStatus"] = Int(body, "MaintenanceStatus");
                    if (At(body, "MaintenanceText") != null) s.Seed["MaintenanceText"] = Str(body, "MaintenanceText");
                    if (At(body, "ReturnsReady") != null) s.Seed["Returns"]["IsReady"] = Bool(body, "ReturnsReady");
                    if (At(body, "MenuFails") != null) s.Seed["MenuFails"] = Bool(body, "MenuFails");
                    if (Bool(body, "EndSessions")) foreach (var x in s.Sessions.Values) x.Ended = true;
                }
                return Results.Text("{\"Success\":true}", "application/json");
            });
        }
    }
}
