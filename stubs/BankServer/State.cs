// Stand-in for the bank's mobile API server (not the real server): the in-memory state loaded from
// seed.json, the sessions, and the small JSON helpers the endpoints share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace BankServer
{
    public sealed class Session
    {
        public string Id;
        public JsonObject User;
        public DateTime LastSeen = DateTime.UtcNow;
        public bool Ended;
        public string DeviceId, Host;
        public JsonNode SignOnAttributes;
        public bool KnownDevice;
    }

    /// <summary>A REST error: sent as {Message, Details} with a non-2xx status.</summary>
    public sealed class ApiError : Exception
    {
        public int Status; public List<string> Details;
        public ApiError(int status, string message, List<string> details = null) : base(message)
        { Status = status; Details = details; }
    }

    public sealed class BankState
    {
        public readonly object Sync = new object();
        readonly string _seedPath;
        int _next = 5000;
        public JsonObject Seed;
        public Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
        public JsonArray Requests, SignOns, Diagnostics, Feedback;

        static readonly JsonNodeOptions NodeOpts = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
        static readonly JsonDocumentOptions DocOpts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        public static readonly JsonSerializerOptions Out = new JsonSerializerOptions { PropertyNamingPolicy = null };

        public BankState(string seedPath) { _seedPath = seedPath; Reset(); }

        /// <summary>Reloads the seed: "Enum.Member" strings become the numbers of the seed's Enums table,
        /// "@today-3" (optionally with "T09:30:00") becomes that date.</summary>
        public void Reset()
        {
            Seed = JsonNode.Parse(File.ReadAllText(_seedPath), NodeOpts, DocOpts).AsObject();
            Resolve(Seed);
            Sessions.Clear();
            Requests = new JsonArray(); SignOns = new JsonArray(); Diagnostics = new JsonArray(); Feedback = new JsonArray();
        }

        void Resolve(JsonNode n)
        {
            var children = n is JsonObject o ? o.Where(p => p.Key != "Enums").Select(p => p.Value).ToList() : n is JsonArray a ? a.ToList() : new List<JsonNode>();
            foreach (var v in children)
            {
                if (v is not JsonValue || v.GetValueKind() != JsonValueKind.String) { if (v != null) Resolve(v); continue; }
                var text = v.GetValue<string>();
                var date = Regex.Match(text, @"^@today([+-]\d+)?(T\d\d:\d\d:\d\d)?$");
                var en = Regex.Match(text, @"^([A-Za-z]+)\.([A-Za-z|]+)$");
                JsonNode value = date.Success ? DateTime.Today.AddDays(date.Groups[1].Success ? int.Parse(date.Groups[1].Value) : 0).ToString("yyyy-MM-dd") + (date.Groups[2].Success ? date.Groups[2].Value : "T00:00:00")
                    : en.Success && Seed["Enums"]?[en.Groups[1].Value] != null ? E(en.Groups[1].Value, en.Groups[2].Value) : null;
                if (value != null) v.ReplaceWith(value);
            }
        }

        /// <summary>The number of an enum member (or of "A|B" / "A, B" combined as flags).</summary>
        public int E(string type, string members)
        {
            var table = Seed["Enums"][type].AsObject();
            int v = 0;
            foreach (var name in members.Split('|', ',').Select(x => x.Trim()).Where(x => x.Length > 0))
                v |= table[name] != null ? table[name].GetValue<int>() : throw new ApiError(400, $"Unknown {type} value '{name}'.");
            return v;
        }

        /// <summary>Reads an enum value the client sent as a number or as names.</summary>
        public int EnumOf(JsonNode v, string type) =>
            v == null ? 0 : v.GetValueKind() == JsonValueKind.Number ? v.GetValue<int>() : E(type, v.GetValue<string>());

        /// <summary>The member name for a number, spaced for display ("InReview" gives "In Review").</summary>
        public string Name(string type, int value) =>
            Seed["Enums"][type].AsObject().FirstOrDefault(p => p.Value.GetValue<int>() == value).Key ?? value.ToString();
        public string Label(string type, int value) => Regex.Replace(Name(type, value), "(?<=[a-z])(?=[A-Z])", " ");

        public JsonObject EnumModel(string type, int value) =>
            new JsonObject { ["Id"] = value, ["Key"] = Name(type, value), ["Label"] = Label(type, value) };

        public string NewKey(string prefix) => prefix + (++_next).ToString(CultureInfo.InvariantCulture);

        // ---- sessions -----------------------------------------------------------------------

        public string CookieName => Str(Seed, "CookieName");
        public string AppPath => Str(Seed, "AppPath");

        /// <summary>The live session named by the request's cookie; an idle one past the timeout ends here.</summary>
        public Session Find(Microsoft.AspNetCore.Http.HttpContext c)
        {
            var id = c.Request.Cookies[CookieName];
            if (id == null || !Sessions.TryGetValue(id, out var s) || s.Ended) return null;
            if (DateTime.UtcNow - s.LastSeen > TimeSpan.FromMinutes(Int(Seed, "SessionTimeoutMinutes"))) { s.Ended = true; return null; }
            return s;
        }

        public Session Open(Microsoft.AspNetCore.Http.HttpContext c)
        {
            var s = new Session { Id = Guid.NewGuid().ToString("N"), Host = c.Request.Host.Host, DeviceId = (c.Request.Headers["X-Device"].ToString() ?? "").Split('~')[0] };
            Sessions[s.Id] = s;
            c.Response.Headers["Set-Cookie"] = $"{CookieName}={s.Id}; path=/; HttpOnly";
            return s;
        }

        // ---- users and permissions ----------------------------------------------------------

        public JsonObject FindUser(string name) =>
            Arr(Seed, "Users").FirstOrDefault(u => string.Equals(Str(u, "SignOnName"), name?.Trim(), StringComparison.OrdinalIgnoreCase));
        public static bool Has(JsonObject user, string permission) => Values(user, "Permissions").Any(p => p.GetValue<string>() == permission);
        public static bool Sees(JsonObject user, JsonNode account) => Values(user, "Accounts").Any(a => a.GetValue<string>() == Str(account, "Key"));
        public static bool Manages(JsonObject user, JsonNode account) => Values(user, "ManageAccounts").Any(a => a.GetValue<string>() == Str(account, "Key"));
        public IEnumerable<JsonObject> UserAccounts(JsonObject user, bool manage = false) =>
            Arr(Seed, "Accounts").Where(a => manage ? Manages(user, a) : Sees(user, a));
        public JsonObject AccountWire(JsonNode a)
        {
            var o = a.DeepClone().AsObject(); o.Remove("Balance"); return o;
        }

        // ---- JSON helpers -------------------------------------------------------------------

        public static JsonNode At(JsonNode n, string path)
        {
            foreach (var part in path.Split('.')) { if (n is not JsonObject o) return null; n = o[part]; }
            return n;
        }
        public static string Str(JsonNode n, string path)
        {
            var v = At(n, path);
            return v == null ? null : v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
        }
        public static int Int(JsonNode n, string path) { var v = At(n, path); return v == null ? 0 : v.GetValueKind() == JsonValueKind.Number ? v.GetValue<int>() : int.TryParse(Str(n, path), out var i) ? i : 0; }
        public static decimal? Dec(JsonNode n, string path)
        {
            var v = At(n, path);
            if (v == null || v.GetValueKind() == JsonValueKind.Null) return null;
            if (v.GetValueKind() == JsonValueKind.Number) return v.GetValue<decimal>();
            return decimal.TryParse(v.GetValue<string>().Replace("$", "").Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : null;
        }
        public static bool Bool(JsonNode n, string path) { var v = At(n, path); return v != null && v.GetValueKind() == JsonValueKind.True; }
        public static DateTime? Date(JsonNode n, string path) =>
            DateTime.TryParse(Str(n, path), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
        public static IEnumerable<JsonObject> Arr(JsonNode n, string path) => (At(n, path) as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
        public static IEnumerable<JsonNode> Values(JsonNode n, string path) => (At(n, path) as JsonArray)?.Where(x => x != null) ?? Enumerable.Empty<JsonNode>();
        public static JsonArray List(JsonNode n, string path) => (JsonArray)At(n, path);
        public static string Now => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>Pages a list by the search's PagerInfo (Skip/Take, else Page/PageSize); 15 a page by default.</summary>
        public static JsonObject Page(IEnumerable<JsonNode> items, int skip, int take)
        {
            var all = items.ToList();
            if (take <= 0) take = 15;
            return new JsonObject
            {
                ["Items"] = new JsonArray(all.Skip(Math.Max(skip, 0)).Take(take).Select(x => x.DeepClone()).ToArray()),
                ["TotalCount"] = all.Count,
            };
        }

        /// <summary>QuickSearch text against item texts and an amount ("$1,450" finds 1450.00).</summary>
        public static bool Matches(string q, decimal? amount, params string[] texts)
        {
            if (string.IsNullOrWhiteSpace(q)) return true;
            q = q.Trim();
            if (texts.Any(t => t != null && t.Contains(q, StringComparison.OrdinalIgnoreCase))) return true;
            var n = q.Replace("$", "").Replace(",", "");
            return amount.HasValue && n.Length > 0 && (amount.Value.ToString("0.00", CultureInfo.InvariantCulture).StartsWith(n)
                || decimal.TryParse(n, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) && d == amount.Value);
        }

        /// <summary>A PagerFilter {Operator, Value1, Value2}: Value1 alone is equality, both a range.</summary>
        public static bool InFilter(JsonNode filter, string text, decimal? number = null)
        {
            var v1 = Str(filter, "Value1"); var v2 = Str(filter, "Value2");
            if (string.IsNullOrWhiteSpace(v1)) return true;
            if (number.HasValue && decimal.TryParse(v1, NumberStyles.Number, CultureInfo.InvariantCulture, out var a))
                return string.IsNullOrWhiteSpace(v2) ? number == a : decimal.TryParse(v2, NumberStyles.Number, CultureInfo.InvariantCulture, out var b) && number >= a && number <= b;
            return string.IsNullOrWhiteSpace(v2) ? string.Equals(text, v1.Trim(), StringComparison.OrdinalIgnoreCase)
                : string.Compare(text, v1, StringComparison.OrdinalIgnoreCase) >= 0 && string.Compare(text, v2, StringComparison.OrdinalIgnoreCase) <= 0;
        }
    }
}
