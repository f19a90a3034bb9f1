// Stand-in for the bank's mobile API server (not the real server): Positive Pay decisions, issued
// items and batches, and ACH Positive Pay decisions and pre-authorizations, all worked on the stored items.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Routing;
using static BankServer.BankState;

namespace BankServer
{
    public static partial class Api
    {
        static JsonObject Glyph(BankState s, string type, int value)
        {
            var o = s.EnumModel(type, value); o["Glyph"] = null; o["Color"] = 0; return o;
        }

        /// <summary>Today's decision window of an area (seed times, local), sent as UTC.</summary>
        static JsonObject Window(BankState s, string area, JsonObject status)
        {
            var open = DateTime.Today + TimeSpan.Parse(Str(s.Seed, area + ".DecisionWindowOpen"), CultureInfo.InvariantCulture);
            var close = DateTime.Today + TimeSpan.Parse(Str(s.Seed, area + ".DecisionWindowClose"), CultureInfo.InvariantCulture);
            status["DecisionWindowClose"] = close.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
            status["IsDecisionWindowOpen"] = DateTime.Now >= open && DateTime.Now <= close;
            status["IsReady"] = true;
            return status;
        }

        static void CheckWindow(BankState s, string area)
        {
            if (!Bool(Window(s, area, new JsonObject()), "IsDecisionWindowOpen"))
                throw new ApiError(409, "The decision window is closed for today.");
        }

        static List<int> Enums(BankState s, JsonNode filter, string path, string type) => Values(filter, path).Select(v => s.EnumOf(v, type)).ToList();
        static List<string> Keys(JsonNode filter, string path) => Values(filter, path).Select(v => v.ToString()).ToList();

        // ---- Positive Pay decisions ---------------------------------------------------------

        static IEnumerable<JsonObject> PPItems(BankState s, Req r) =>
            Arr(s.Seed, "PosPay.DecisionItems").Where(i => Has(r.User, "PosPay") && Sees(r.User, i["Account"]));

        static JsonObject PPOut(BankState s, Req r, JsonObject i)
        {
            var o = i.DeepClone().AsObject();
            o["Actions"] = Manages(r.User, i["Account"]) ? s.E("PosPayDecisionPermission", "Decision") : 0;
            return o;
        }

        static JsonObject PPStatus(BankState s, Req r)
        {
            var st = Window(s, "PosPay", new JsonObject());
            st["UndecidedCount"] = PPItems(s, r).Count(i => Int(i, "Decision.Id") == s.E("PosPayDecisionItemStatus", "Undecided"));
            st["InReviewTotalCount"] = IssuedItems(s, r).Count(i => Str(i, "BatchKey") == null && Int(i, "Status") == s.E("PosPayIssuedItemStatusEnum", "InReview"))
                + Batches(s, r).Count(b => Int(b, "Status") == s.E("PosPayIssuedItemStatusEnum", "InReview"));
            st["Actions"] = Has(r.User, "PosPayIssued") ? s.E("PosPayStatusPermission", "CanCreateIssued") : 0;
            return st;
        }

        static void MapPosPay(RouteGroupBuilder g, BankState s)
        {
            Rest(g, s, "GET", "/api/pospay/status", r => PPStatus(s, r));
            Rest(g, s, "GET", "/api/pospay/initialData", r => new JsonObject
            {
                ["ReturnReasons"] = At(s.Seed, "PosPay.ReturnReasons").DeepClone(), ["Status"] = PPStatus(s, r),
                ["UiOptions"] = Int(s.Seed, "PosPay.UiOptions"), ["IssuedItemMaxDaysPast"] = Int(s.Seed, "PosPay.IssuedItemMaxDaysPast"),
                ["IssuedItemMaxDaysFuture"] = Int(s.Seed, "PosPay.IssuedItemMaxDaysFuture"), ["IssuedMaxLengthPayee"] = Int(s.Seed, "PosPay.IssuedMaxLengthPayee"),
            });
            Rest(g, s, "GET", "/api/pospay/accounts/{listType}", r =>
                new JsonArray(s.UserAccounts(r.User, r.R("listType").StartsWith("Manage", StringComparison.OrdinalIgnoreCase)).Select(a => (JsonNode)s.AccountWire(a)).ToArray()));
            Rest(g, s, "GET", "/api/pospay/returnReasons", r => At(s.Seed, "PosPay.ReturnReasons"));

            Func<Req, IEnumerable<JsonObject>> search = r =>
            {
                var f = At(r.Body, "Filter");
                var decisions = Enums(s, f, "Decision", "PosPayDecisionItemStatus"); var accounts = Keys(f, "AccountKeys"); var violations = Keys(f, "ViolationKeys");
                return PPItems(s, r).Where(i => (decisions.Count == 0 || decisions.Contains(Int(i, "Decision.Id")))
                    && (accounts.Count == 0 || accounts.Contains(Str(i, "Account.Key")))
                    && (violations.Count == 0 || Arr(i, "Violations").Any(v => violations.Contains(Str(v, "Key"))))
                    && InFilter(At(f, "CheckNumber"), Str(i, "CheckNumber")) && InFilter(At(f, "Amount"), null, Dec(i, "Amount"))
                    && Matches(Str(f, "Payee.Value1"), null, Str(i, "IssuedPayee1"), Str(i, "PresentedPayee1"))
                    && Matches(Str(f, "QuickSearch"), Dec(i, "Amount"), Str(i, "CheckNumber"), Str(i, "IssuedPayee1"), Str(i, "IssuedPayee2"),
                        Str(i, "PresentedPayee1"), Str(i, "PresentedPayee2")));
            };
            Rest(g, s, "GET", "/api/pospay/decisionItems", r => Page(search(r).Select(i => PPOut(s, r, i)), r.Skip, r.Take));
            Rest(g, s, "POST", "/api/pospay/decisionItems/search", r => Page(search(r).Select(i => PPOut(s, r, i)), r.Skip, r.Take));

            Func<Req, JsonObject> find = r => PPItems(s, r).FirstOrDefault(i => Str(i, "Key") == r.R("key")) ?? throw NotFound("item");
            Func<Req, string, JsonObject, object> decide = (r, decision, reason) =>
            {
                var i = find(r);
                if (!Manages(r.User, i["Account"])) throw new ApiError(403, "You are not permitted to decision items on this account.");
                CheckWindow(s, "PosPay");
                i["Decision"] = s.EnumModel("PosPayDecisionItemStatus", s.E("PosPayDecisionItemStatus", decision));
                i["ReturnReason"] = reason?.DeepClone();
                return PPOut(s, r, i);
            };
            Rest(g, s, "POST", "/api/pospay/decisionItems/{key}/pay", r => decide(r, "Pay", null));
            Rest(g, s, "POST", "/api/pospay/decisionItems/{key}/return/{reason}", r => decide(r, "Return",
                Arr(s.Seed, "PosPay.ReturnReasons").FirstOrDefault(x => Str(x, "Key") == r.R("reason"))
                ?? throw new ApiError(400, "Choose a valid return reason.")));
        }

        // ---- Positive Pay issued items and batches ------------------------------------------

        static IEnumerable<JsonObject> IssuedItems(BankState s, Req r) =>
            Arr(s.Seed, "PosPay.IssuedItems").Where(i => !Bool(i, "Deleted") && Has(r.User, "PosPay") && Sees(r.User, i["Account"]));
        static IEnumerable<JsonObject> BatchItems(BankState s, JsonObject b) =>
            Arr(s.Seed, "PosPay.IssuedItems").Where(i => !Bool(i, "Deleted") && Str(i, "BatchKey") == Str(b, "Key"));
        static IEnumerable<JsonObject> Batches(BankState s, Req r) =>
            Arr(s.Seed, "PosPay.Batches").Where(b => !Bool(b, "Deleted") && Has(r.User, "PosPay") && BatchItems(s, b).Any(i => Sees(r.User, i["Account"])));

        static int SummaryOf(BankState s, int status)
        {
            var name = s.Name("PosPayIssuedItemStatusEnum", status);
            return s.E("PosPayIssuedItemSummaryStatusEnum", name == "Approved" ? "ReadyForProcessing" : name == "Processed" ? "ProcessedSuccess" : name == "Failed" ? "AnyFailed" : "InReview");
        }
        static int BatchSummary(BankState s, JsonObject b) =>
            BatchItems(s, b).Any(i => Int(i, "Status") == s.E("PosPayIssuedItemStatusEnum", "Failed")) ? s.E("PosPayIssuedItemSummaryStatusEnum", "AnyFailed") : SummaryOf(s, Int(b, "Status"));
        static int SummaryType(BankState s, JsonObject i) =>
            s.E("PosPayIssuedItemSummaryTypeEnum", s.Name("PosPayIssuedItemTypeEnum", Int(i, "ItemType.Id")));
        static int IssuedActions(BankState s, Req r, JsonNode account) =>
            Has(r.User, "PosPayIssued") && Manages(r.User, account) ? s.E("PosPayIssuedItemPermission", "Approve|Edit|Delete") : 0;

        static JsonObject IssuedOut(BankState s, Req r, JsonObject i)
        {
            var o = i.DeepClone().AsObject(); int st = Int(i, "Status");
            var b = Arr(s.Seed, "PosPay.Batches").FirstOrDefault(x => Str(x, "Key") == Str(i, "BatchKey"));
            o.Remove("BatchKey");
            o["Status"] = Glyph(s, "PosPayIssuedItemStatusEnum", st);
            o["SummaryStatus"] = Glyph(s, "PosPayIssuedItemSummaryStatusEnum", SummaryOf(s, st));
            o["BatchFileName"] = Str(b, "FileName");
            o["Actions"] = IssuedActions(s, r, i["Account"]);
            return o;
        }

        static JsonObject SummaryOut(BankState s, JsonObject i) => new JsonObject
        {
            ["Key"] = Str(i, "Key"), ["ItemType"] = s.EnumModel("PosPayIssuedItemSummaryTypeEnum", SummaryType(s, i)),
            ["Account"] = i["Account"].DeepClone(), ["CheckNumber"] = Str(i, "CheckNumber"), ["Amount"] = Dec(i, "Amount"), ["ItemDate"] = Str(i, "ItemDate"),
            ["SummaryStatus"] = Glyph(s, "PosPayIssuedItemSummaryStatusEnum", SummaryOf(s, Int(i, "Status"))),
        };

        static JsonObject BatchSummaryOut(BankState s, JsonObject b) => new JsonObject
        {
            ["Key"] = Str(b, "Key"), ["ItemType"] = s.EnumModel("PosPayIssuedItemSummaryTypeEnum", s.E("PosPayIssuedItemSummaryTypeEnum", "Batch")),
            ["BatchFileName"] = Str(b, "FileName"), ["ItemDate"] = Str(b, "Created.ActionDate"),
            ["BatchTotal"] = BatchItems(s, b).Sum(i => Dec(i, "Amount") ?? 0),
            ["SummaryStatus"] = Glyph(s, "PosPayIssuedItemSummaryStatusEnum", BatchSummary(s, b)),
        };

        static JsonObject BatchOut(BankState s, Req r, JsonObject b)
        {
            var items = BatchItems(s, b).ToList(); int issued = s.E("PosPayIssuedItemTypeEnum", "Issued");
            var o = b.DeepClone().AsObject();
            o["Status"] = Glyph(s, "PosPayIssuedItemStatusEnum", Int(b, "Status"));
            o["SummaryStatus"] = Glyph(s, "PosPayIssuedItemSummaryStatusEnum", BatchSummary(s, b));
            o["ItemType"] = s.EnumModel("PosPayIssuedItemTypeEnum", issued);
            o["Actions"] = items.All(i => Manages(r.User, i["Account"])) ? IssuedActions(s, r, items.FirstOrDefault()?["Account"]) : 0;
            o["AccountSummaries"] = new JsonArray(items.GroupBy(i => Str(i, "Account.Key")).Select(grp =>
            {
                var iss = grp.Where(i => Int(i, "ItemType.Id") == issued).ToList(); var voids = grp.Where(i => Int(i, "ItemType.Id") != issued).ToList();
                return (JsonNode)new JsonObject
                {
                    ["Account"] = grp.First()["Account"].DeepClone(), ["TotalItems"] = iss.Count, ["TotalAmount"] = iss.Sum(i => Dec(i, "Amount") ?? 0),
                    ["TotalVoidItems"] = voids.Count, ["TotalVoidAmount"] = voids.Sum(i => Dec(i, "Amount") ?? 0),
                };
            }).ToArray());
            return o;
        }

        /// <summary>Checks and copies the editable fields of an issued item from the request.</summary>
        static void ApplyIssued(BankState s, Req r, JsonObject item)
        {
            var b = r.Body; var errors = new List<string>();
            var account = s.UserAccounts(r.User, true).FirstOrDefault(a => Str(a, "Key") == Str(b, "Account.Key"));
            if (account == null) errors.Add("Choose an account you can manage.");
            int type = s.EnumOf(At(b, "ItemType.Id"), "PosPayIssuedItemTypeEnum");
            if (type == 0) type = s.E("PosPayIssuedItemTypeEnum", "Issued");
            var check = Str(b, "CheckNumber")?.Trim();
            if (string.IsNullOrEmpty(check)) errors.Add("Check number is required.");
            else if (!check.All(char.IsDigit) || check.Length > 12) errors.Add("Check number must be 1 to 12 digits.");
            else if (account != null && Arr(s.Seed, "PosPay.IssuedItems").Any(i => i != item && !Bool(i, "Deleted") && Str(i, "Account.Key") == Str(account, "Key") && Str(i, "CheckNumber") == check))
                errors.Add("An item with this check number is already on file for the account.");
            var amount = Dec(b, "Amount");
            if (type == s.E("PosPayIssuedItemTypeEnum", "Issued") && amount == null) errors.Add("Amount is required for an issued check.");
            else if (amount != null && amount <= 0) errors.Add("Amount must be greater than zero.");
            int past = Int(s.Seed, "PosPay.IssuedItemMaxDaysPast"), future = Int(s.Seed, "PosPay.IssuedItemMaxDaysFuture");
            var date = Date(b, "ItemDate");
            if (date == null) errors.Add("Date is required.");
            else if (date.Value.Date < DateTime.Today.AddDays(-past) || date.Value.Date > DateTime.Today.AddDays(future))
                errors.Add($"Date must be between {past} days ago and {future} days from today.");
            int maxPayee = Int(s.Seed, "PosPay.IssuedMaxLengthPayee");
            foreach (var p in new[] { "Payee1", "Payee2" })
                if ((Str(b, p) ?? "").Length > maxPayee) errors.Add($"Payee is at most {maxPayee} characters.");
            if (errors.Count > 0) throw Invalid(errors);
            item["Account"] = s.AccountWire(account); item["CheckNumber"] = check; item["Amount"] = amount;
            item["ItemType"] = s.EnumModel("PosPayIssuedItemTypeEnum", type);
            item["ItemDate"] = date.Value.ToString("yyyy-MM-ddT00:00:00"); item["Payee1"] = Str(b, "Payee1"); item["Payee2"] = Str(b, "Payee2");
            item["Status"] = s.E("PosPayIssuedItemStatusEnum", "InReview");
        }

        static void MapIssued(RouteGroupBuilder g, BankState s)
        {
            Func<Req, object> summary = r =>
            {
                var f = At(r.Body, "Filter");
                int types = s.EnumOf(At(f, "ItemTypes"), "PosPayIssuedItemSummaryTypeEnum"); if (types == 0) types = s.E("PosPayIssuedItemSummaryTypeEnum", "All");
                var statuses = Enums(s, f, "Status", "PosPayIssuedItemSummaryStatusEnum"); var accounts = Keys(f, "AccountKeys");
                var batchKey = Str(f, "BatchKey"); var q = Str(f, "QuickSearch");
                var singles = IssuedItems(s, r).Where(i => Str(i, "BatchKey") == batchKey && (types & SummaryType(s, i)) != 0
                    && (statuses.Count == 0 || statuses.Contains(SummaryOf(s, Int(i, "Status")))) && (accounts.Count == 0 || accounts.Contains(Str(i, "Account.Key")))
                    && InFilter(At(f, "CheckNumber"), Str(i, "CheckNumber")) && InFilter(At(f, "Amount"), null, Dec(i, "Amount"))
                    && Matches(q, Dec(i, "Amount"), Str(i, "CheckNumber"), Str(i, "Payee1"), Str(i, "Payee2"))).Select(i => SummaryOut(s, i));
                var batches = batchKey != null || (types & s.E("PosPayIssuedItemSummaryTypeEnum", "Batch")) == 0 ? Enumerable.Empty<JsonObject>()
                    : Batches(s, r).Where(b => (statuses.Count == 0 || statuses.Contains(BatchSummary(s, b)))
                        && (accounts.Count == 0 || BatchItems(s, b).Any(i => accounts.Contains(Str(i, "Account.Key"))))
                        && Matches(q, BatchItems(s, b).Sum(i => Dec(i, "Amount") ?? 0), Str(b, "BatchName"), Str(b, "FileName"))).Select(b => BatchSummaryOut(s, b));
                return Page(batches.Concat(singles), r.Skip, r.Take);
            };
            Rest(g, s, "GET", "/api/pospay/issuedItems/summaryItems", summary);
            Rest(g, s, "POST", "/api/pospay/issuedItems/summaryItems/search", summary);

            Rest(g, s, "POST", "/api/pospay/issuedItems", r =>
            {
                if (!Has(r.User, "PosPayIssued")) throw new ApiError(403, "You are not permitted to add issued items.");
                var item = new JsonObject { ["Key"] = s.NewKey("IS"), ["BatchKey"] = null, ["Deleted"] = false };
                ApplyIssued(s, r, item);
                List(s.Seed, "PosPay.IssuedItems").Insert(0, item);
                return IssuedOut(s, r, item);
            });

            Func<Req, JsonObject> find = r => IssuedItems(s, r).FirstOrDefault(i => Str(i, "Key") == r.R("key")) ?? throw NotFound("item");
            Func<Req, string, string, Action<JsonObject>, object> act = (r, from, error, change) =>
            {
                var i = find(r);
                if (IssuedActions(s, r, i["Account"]) == 0) throw new ApiError(403, "You are not permitted to change issued items on this account.");
                if (!from.Split(',').Contains(s.Name("PosPayIssuedItemStatusEnum", Int(i, "Status")))) throw new ApiError(400, error);
                change(i);
                return IssuedOut(s, r, i);
            };
            Rest(g, s, "GET", "/api/pospay/issuedItems/{key}", r => IssuedOut(s, r, find(r)));
            Rest(g, s, "PUT", "/api/pospay/issuedItems/{key}", r => act(r, "InReview,Approved", "This item can no longer be changed.", i => ApplyIssued(s, r, i)));
            Rest(g, s, "DELETE", "/api/pospay/issuedItems/{key}", r => act(r, "InReview,Approved,Pending,Failed", "A processed item cannot be deleted.", i => i["Deleted"] = true));
            Rest(g, s, "POST", "/api/pospay/issuedItems/{key}/approve", r => act(r, "InReview", "Only items in review can be approved.", i => i["Status"] = s.E("PosPayIssuedItemStatusEnum", "Approved")));
            Rest(g, s, "POST", "/api/pospay/issuedItems/{key}/cancel", r => act(r, "InReview", "Only items in review can be cancelled.", i =>
            {
                i["Status"] = s.E("PosPayIssuedItemStatusEnum", "Cancelled"); i["Deleted"] = true;
            }));
            Rest(g, s, "POST", "/api/pospay/issuedItems/{key}/remove", r => act(r, "Approved,Processed,Failed", "Only approved or processed items can be removed.", i => i["Deleted"] = true));

            Func<Req, JsonObject> findBatch = r => Batches(s, r).FirstOrDefault(b => Str(b, "Key") == r.R("key")) ?? throw NotFound("batch");
            Func<Req, string, string, string, object> batchAct = (r, from, to, error) =>
            {
                var b = findBatch(r);
                if (BatchItems(s, b).Any(i => IssuedActions(s, r, i["Account"]) == 0)) throw new ApiError(403, "You are not permitted to change this batch.");
                if (!from.Split(',').Contains(s.Name("PosPayIssuedItemStatusEnum", Int(b, "Status")))) throw new ApiError(400, error);
                foreach (var x in BatchItems(s, b).Append(b).ToList())
                {
                    x["Status"] = s.E("PosPayIssuedItemStatusEnum", to);
                    if (to == "Cancelled") x["Deleted"] = true;
                }
                return BatchOut(s, r, b);
            };
            Rest(g, s, "GET", "/api/pospay/batch/{key}", r => BatchOut(s, r, findBatch(r)));
            Rest(g, s, "POST", "/api/pospay/batch/{key}/confirm", r => batchAct(r, "Pending", "InReview", "Only a pending batch can be confirmed."));
            Rest(g, s, "POST", "/api/pospay/batch/{key}/approve", r => batchAct(r, "InReview", "Approved", "Only a batch in review can be approved."));
            Rest(g, s, "POST", "/api/pospay/batch/{key}/cancel", r => batchAct(r, "Pending,InReview", "Cancelled", "Only a pending or in-review batch can be cancelled."));
        }

        // ---- ACH Positive Pay ----------------------------------------------------------------

        static bool AchOption(BankState s, string option) => (Int(s.Seed, "AchPosPay.UiOptions") & s.E("AchPosPayUiOption", option)) != 0;
        static IEnumerable<JsonObject> AchItems(BankState s, Req r) =>
            Arr(s.Seed, "AchPosPay.DecisionItems").Where(i => Has(r.User, "AchPosPay") && Sees(r.User, i["Account"]));
        static IEnumerable<JsonObject> PreAuths(BankState s, Req r) =>
            Arr(s.Seed, "AchPosPay.PreAuthorizations").Where(p => Has(r.User, "AchPosPay") && Sees(r.User, p["Account"]));

        /// <summary>Active, unless its expiry date has passed (then Expired); in review while a change waits.</summary>
        static int PAStatus(BankState s, JsonObject p) =>
            Int(p, "Status") == s.E("AchPosPayPreAuthItemStatusEnum", "Active") && !Bool(p, "NoExpirationDate") && Date(p, "ExpirationDate") < DateTime.Today
                ? s.E("AchPosPayPreAuthItemStatusEnum", "Expired") : Int(p, "Status");

        static JsonObject ActiveFilterFor(BankState s, JsonObject item) =>
            Arr(s.Seed, "AchPosPay.PreAuthorizations").FirstOrDefault(p => !Bool(p, "Deleted") && Str(p, "Pending") != "Create"
                && PAStatus(s, p) != s.E("AchPosPayPreAuthItemStatusEnum", "Expired") && Str(p, "Account.Key") == Str(item, "Account.Key")
                && string.Equals(Str(p, "Company.Id"), Str(item, "Company.Id"), StringComparison.OrdinalIgnoreCase));

        static JsonObject AchOut(BankState s, Req r, JsonObject i)
        {
            var o = i.DeepClone().AsObject(); var filter = ActiveFilterFor(s, i);
            o["PreAuthorizationStatus"] = filter == null ? 0 : s.E("AchPosPayDecisionItemPreAuthItemStatus", "ActivePreAuthorization");
            o["PreAuthorizationKey"] = Str(filter, "Key");
            o["Actions"] = Manages(r.User, i["Account"]) ? s.E("AchPosPayDecisionPermission", "Decision") : 0;
            return o;
        }

        static JsonObject PAOut(BankState s, Req r, JsonObject p)
        {
            var o = p.DeepClone().AsObject(); o.Remove("Pending"); o.Remove("Previous");
            o["Status"] = Glyph(s, "AchPosPayPreAuthItemStatusEnum", PAStatus(s, p));
            o["Actions"] = Has(r.User, "AchPreAuth") && Manages(r.User, p["Account"]) ? s.E("AchPosPayPreAuthPermission", "Manage") : 0;
            return o;
        }

        static JsonObject AchStatus(BankState s, Req r)
        {
            var st = Window(s, "AchPosPay", new JsonObject());
            st["UndecidedCount"] = AchItems(s, r).Count(i => Int(i, "Decision.Id") == s.E("AchPosPayDecisionItemStatusEnum", "Undecided"));
            st["InReviewPreauthsCount"] = PreAuths(s, r).Count(p => PAStatus(s, p) == s.E("AchPosPayPreAuthItemStatusEnum", "InReview"));
            st["Actions"] = (Arr(s.Seed, "Accounts").Any(a => Manages(r.User, a)) ? s.E("AchPosPayStatusPermission", "Manage") : 0)
                | (Has(r.User, "AchPreAuth") ? s.E("AchPosPayStatusPermission", "CreatePreAuthorization") : 0);
            return st;
        }

        /// <summary>Checks and copies the editable fields of a pre-authorization (filter) from the request.</summary>
        static void ApplyPreAuth(BankState s, Req r, JsonObject p)
        {
            var b = r.Body; var errors = new List<string>();
            var account = s.UserAccounts(r.User, true).FirstOrDefault(a => Str(a, "Key") == Str(b, "Account.Key"));
            if (account == null) errors.Add("Choose an account you can manage.");
            var name = Str(b, "Company.Name")?.Trim(); var id = Str(b, "Company.Id")?.Trim();
            if (string.IsNullOrEmpty(name)) errors.Add("Company name is required.");
            else if (name.Length > 16) errors.Add("Company name is at most 16 characters.");
            if (string.IsNullOrEmpty(id)) errors.Add("Company ID is required.");
            else if (id.Length > 10) errors.Add("Company ID is at most 10 characters.");
            bool noMax = Bool(b, "NoMaxAmount"), noExp = Bool(b, "NoExpirationDate");
            var max = Dec(b, "MaxAmount"); var exp = Date(b, "ExpirationDate");
            if (!noMax && (max == null || max < 0.01m || max > 999999999m)) errors.Add("Maximum amount must be between 0.01 and 999,999,999.00.");
            if (!noExp && (exp == null || exp.Value.Date <= DateTime.Today || exp.Value.Date > DateTime.Today.AddYears(20)))
                errors.Add("Expiration date must be after today and within 20 years.");
            if (errors.Count > 0) throw Invalid(errors);
            p["Account"] = s.AccountWire(account); p["Company"] = new JsonObject { ["Id"] = id, ["Name"] = name };
            p["NoMaxAmount"] = noMax; p["MaxAmount"] = noMax ? null : max;
            p["NoExpirationDate"] = noExp; p["ExpirationDate"] = noExp ? null : exp.Value.ToString("yyyy-MM-ddT00:00:00");
        }

        static void MapAch(RouteGroupBuilder g, BankState s)
        {
            Rest(g, s, "GET", "/api/achpospay/status", r => AchStatus(s, r));
            Rest(g, s, "GET", "/api/achpospay/initialData", r =>
            {
                bool accounts = !string.Equals(r.Q("GetAccounts"), "false", StringComparison.OrdinalIgnoreCase) && Has(r.User, "AchPreAuth");
                return new JsonObject
                {
                    ["ManagePreAuthorizationAccounts"] = new JsonArray((accounts ? s.UserAccounts(r.User, true) : Enumerable.Empty<JsonObject>()).Select(a => (JsonNode)new JsonObject
                    { ["Key"] = Str(a, "Key"), ["Name"] = Str(a, "Name"), ["Number"] = Str(a, "Number") }).ToArray()),
                    ["ReturnReasons"] = At(s.Seed, "AchPosPay.ReturnReasons").DeepClone(), ["Status"] = AchStatus(s, r),
                    ["PreauthorizationName"] = At(s.Seed, "AchPosPay.PreauthorizationName").DeepClone(), ["UiOptions"] = Int(s.Seed, "AchPosPay.UiOptions"),
                };
            });
            Rest(g, s, "GET", "/api/achpospay/accounts/{listType}", r =>
                new JsonArray(s.UserAccounts(r.User, r.R("listType").StartsWith("Manage", StringComparison.OrdinalIgnoreCase)).Select(a => (JsonNode)s.AccountWire(a)).ToArray()));
            Rest(g, s, "GET", "/api/achpospay/returnReasons", r => At(s.Seed, "AchPosPay.ReturnReasons"));

            Func<Req, IEnumerable<JsonObject>> search = r =>
            {
                var f = At(r.Body, "Filter");
                var decisions = Enums(s, f, "Decision", "AchPosPayDecisionItemStatusEnum"); var accounts = Keys(f, "AccountKeys"); var violations = Keys(f, "ViolationKeys");
                return AchItems(s, r).Where(i => (decisions.Count == 0 || decisions.Contains(Int(i, "Decision.Id")))
                    && (accounts.Count == 0 || accounts.Contains(Str(i, "Account.Key")))
                    && (violations.Count == 0 || Arr(i, "Violations").Any(v => violations.Contains(Str(v, "Key"))))
                    && InFilter(At(f, "Amount"), null, Dec(i, "Amount"))
                    && Matches(Str(f, "QuickSearch"), Dec(i, "Amount"), Str(i, "Company.Name"), Str(i, "Company.Id")));
            };
            Rest(g, s, "GET", "/api/achpospay/decisionItems", r => Page(search(r).Select(i => AchOut(s, r, i)), r.Skip, r.Take));
            Rest(g, s, "POST", "/api/achpospay/decisionItems/search", r => Page(search(r).Select(i => AchOut(s, r, i)), r.Skip, r.Take));
            Func<Req, JsonObject> find = r => AchItems(s, r).FirstOrDefault(i => Str(i, "Key") == r.R("key")) ?? throw NotFound("item");
            Rest(g, s, "GET", "/api/achpospay/decisionItems/{key}", r => AchOut(s, r, find(r)));
            Func<Req, string, JsonObject, object> decide = (r, decision, reason) =>
            {
                var i = find(r);
                if (!Manages(r.User, i["Account"])) throw new ApiError(403, "You are not permitted to decision items on this account.");
                CheckWindow(s, "AchPosPay");
                i["Decision"] = s.EnumModel("AchPosPayDecisionItemStatusEnum", s.E("AchPosPayDecisionItemStatusEnum", decision));
                i["ReturnReason"] = reason?.DeepClone();
                return AchOut(s, r, i);
            };
            Rest(g, s, "POST", "/api/achpospay/decisionItems/{key}/pay", r => decide(r, "Pay", null));
            Rest(g, s, "POST", "/api/achpospay/decisionItems/{key}/return/{reason?}", r =>
            {
                var reason = Arr(s.Seed, "AchPosPay.ReturnReasons").FirstOrDefault(x => Str(x, "Key") == r.R("reason"));
                if (reason == null && AchOption(s, "ShowDecisionReturnReason")) throw new ApiError(400, "Choose a valid return reason.");
                return decide(r, "Return", reason);
            });

            // Pre-authorizations. With dual control (UiOptions HasPreAuthDualControl) each change waits
            // in review ("Pending" says which) until approved or rejected.
            bool dual() => AchOption(s, "HasPreAuthDualControl");
            int st(string n) => s.E("AchPosPayPreAuthItemStatusEnum", n);
            Func<Req, IEnumerable<JsonObject>> listed = r =>
            {
                var f = At(r.Body, "Filter");
                var statuses = Enums(s, f, "Status", "AchPosPayPreAuthItemStatusEnum"); var accounts = Keys(f, "AccountKeys"); var companies = Keys(f, "CompanyKeys");
                return PreAuths(s, r).Where(p => (!Bool(p, "Deleted") || Str(p, "Pending") == "Delete")
                    && (statuses.Count == 0 || statuses.Contains(PAStatus(s, p)) || statuses.Contains(st("AnyPending")) && PAStatus(s, p) == st("InReview"))
                    && (accounts.Count == 0 || accounts.Contains(Str(p, "Account.Key"))) && (companies.Count == 0 || companies.Contains(Str(p, "Company.Id")))
                    && Matches(Str(f, "QuickSearch"), Dec(p, "MaxAmount"), Str(p, "Company.Name"), Str(p, "Company.Id"), Str(p, "Account.Number"), Str(p, "Account.Name")));
            };
            Rest(g, s, "GET", "/api/achpospay/preauthorizations", r => Page(listed(r).Select(p => PAOut(s, r, p)), r.Skip, r.Take));
            Rest(g, s, "POST", "/api/achpospay/preauthorizations/search", r => Page(listed(r).Select(p => PAOut(s, r, p)), r.Skip, r.Take));
            Rest(g, s, "POST", "/api/achpospay/preauthorizations", r =>
            {
                if (!Has(r.User, "AchPreAuth")) throw new ApiError(403, "You are not permitted to add filters.");
                var p = new JsonObject { ["Key"] = s.NewKey("PA"), ["Deleted"] = false };
                ApplyPreAuth(s, r, p);
                p["Status"] = dual() ? st("InReview") : st("Active"); p["Pending"] = dual() ? "Create" : null;
                List(s.Seed, "AchPosPay.PreAuthorizations").Insert(0, p);
                return PAOut(s, r, p);
            });
            Func<Req, JsonObject> findPA = r => PreAuths(s, r).FirstOrDefault(p => Str(p, "Key") == r.R("key")) ?? throw NotFound("filter");
            Func<Req, Action<JsonObject>, object> change = (r, a) =>
            {
                var p = findPA(r);
                if (!Has(r.User, "AchPreAuth") || !Manages(r.User, p["Account"])) throw new ApiError(403, "You are not permitted to change this filter.");
                a(p);
                return PAOut(s, r, p);
            };
            Rest(g, s, "GET", "/api/achpospay/preauthorizations/{key}", r => PAOut(s, r, findPA(r)));
            Rest(g, s, "PUT", "/api/achpospay/preauthorizations/{key}", r => change(r, p =>
            {
                if (Bool(p, "Deleted")) throw new ApiError(400, "A deleted filter cannot be changed.");
                var before = new JsonObject();
                foreach (var k in new[] { "Account", "Company", "MaxAmount", "NoMaxAmount", "ExpirationDate", "NoExpirationDate" }) before[k] = p[k]?.DeepClone();
                ApplyPreAuth(s, r, p);
                if (dual() && Str(p, "Pending") == null) { p["Previous"] = before; p["Pending"] = "Edit"; p["Status"] = st("InReview"); }
            }));
            Rest(g, s, "DELETE", "/api/achpospay/preauthorizations/{key}", r => change(r, p =>
            {
                p["Deleted"] = true;
                if (dual()) { p["Pending"] = "Delete"; p["Status"] = st("InReview"); }
            }));
            Rest(g, s, "POST", "/api/achpospay/preauthorizations/{key}/undelete", r => change(r, p =>
            {
                if (!Bool(p, "Deleted")) throw new ApiError(400, "The filter is not deleted.");
                p["Deleted"] = false; p["Pending"] = null; p["Status"] = st("Active");
            }));
            Func<Req, bool, object> review = (r, approve) => change(r, p =>
            {
                var pending = Str(p, "Pending") ?? throw new ApiError(400, "The filter has no change waiting for review.");
                if (!approve && pending == "Create") p["Deleted"] = true;
                if (!approve && pending == "Delete") p["Deleted"] = false;
                if (!approve && pending == "Edit") foreach (var kv in p["Previous"].AsObject().ToList()) p[kv.Key] = kv.Value?.DeepClone();
                p["Pending"] = null; p["Previous"] = null; p["Status"] = st("Active");
            });
            Rest(g, s, "POST", "/api/achpospay/preauthorizations/{key}/approve", r => review(r, true));
            Rest(g, s, "POST", "/api/achpospay/preauthorizations/{key}/reject", r => review(r, false));
        }
    }
}
