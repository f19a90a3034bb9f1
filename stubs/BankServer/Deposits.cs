// Stand-in for the bank's mobile API server (not the real server): returned items, the daily summary
// computed from the stored items, and remote check deposit (deposits, items and their images).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Routing;
using static BankServer.BankState;

namespace BankServer
{
    public static partial class Api
    {
        static IEnumerable<JsonObject> Returned(BankState s, Req r) =>
            Arr(s.Seed, "Returns.Items").Where(i => Has(r.User, "Returns") && Sees(r.User, i["DepositAccount"]));
        static int NewReturns(BankState s, Req r) => Returned(s, r).Count(i => Bool(i, "Disposition.IsDefault"));

        static void MapReturnsAndSummary(RouteGroupBuilder g, BankState s)
        {
            Rest(g, s, "GET", "/api/returns/initialData", r => new JsonObject
            {
                ["ShowRemitter"] = Bool(s.Seed, "Returns.ShowRemitter"), ["ShowCustomFields"] = Bool(s.Seed, "Returns.ShowCustomFields"),
                ["ShowDepositDate"] = Bool(s.Seed, "Returns.ShowDepositDate"),
                ["Status"] = new JsonObject { ["IsReady"] = Bool(s.Seed, "Returns.IsReady") },
                ["Dispositions"] = At(s.Seed, "Returns.Dispositions").DeepClone(),
            });
            Func<Req, object> search = r =>
            {
                if (!Bool(s.Seed, "Returns.IsReady")) return Page(Enumerable.Empty<JsonNode>(), 0, r.Take);
                var f = At(r.Body, "Filter");
                var dispositions = Enums(s, f, "Dispositions", "ReturnItemDispositionEnum"); var accounts = Keys(f, "DepositAccountKeys"); var reasons = Keys(f, "ReturnReasons");
                return Page(Returned(s, r).Where(i => (dispositions.Count == 0 || dispositions.Contains(Int(i, "Disposition.Id")))
                    && (accounts.Count == 0 || accounts.Contains(Str(i, "DepositAccount.Key"))) && (reasons.Count == 0 || reasons.Contains(Str(i, "ReturnReason.Key")))
                    && InFilter(At(f, "CheckNumber"), Str(i, "CheckNumber")) && InFilter(At(f, "Amount"), null, Dec(i, "Amount"))
                    && Matches(Str(f, "RemitterAccount"), null, Str(i, "RemitterAccount.AccountNumber"))
                    && Matches(Str(f, "QuickSearch"), Dec(i, "Amount"), Str(i, "CheckNumber"), Str(i, "Remitter"), Str(i, "ReturnReason.Label"), Str(i, "TraceNumber"))), r.Skip, r.Take);
            };
            Rest(g, s, "GET", "/api/returns/returnedItems", search);
            Rest(g, s, "POST", "/api/returns/returnedItems/search", search);

            Rest(g, s, "GET", "/api/user/dailySummary", r =>
            {
                var pp = PPStatus(s, r); int inReview = s.E("PosPayIssuedItemStatusEnum", "InReview");
                pp["InReviewItemCount"] = IssuedItems(s, r).Count(i => Str(i, "BatchKey") == null && Int(i, "Status") == inReview);
                pp["InReviewFileCount"] = Batches(s, r).Count(b => Int(b, "Status") == inReview);
                pp["PendingFileCount"] = Batches(s, r).Count(b => Int(b, "Status") == s.E("PosPayIssuedItemStatusEnum", "Pending"));
                pp["Actions"] = 0;
                var ach = AchStatus(s, r); ach["PreauthorizationName"] = At(s.Seed, "AchPosPay.PreauthorizationName").DeepClone(); ach["Actions"] = 0;
                return new JsonObject
                {
                    ["PositivePaySummary"] = pp, ["AchPositivePaySummary"] = ach,
                    ["ReturnItemsSummary"] = new JsonObject { ["ItemCount"] = NewReturns(s, r), ["Actions"] = 0 },
                };
            });
        }

        // ---- remote deposit -------------------------------------------------------------------

        static int DepositPermissions(BankState s, JsonObject user) =>
            (Has(user, "RemoteDeposit") ? s.E("CheckDepositPermission", "CanViewDeposit|CanCreateDeposit") : 0)
            | (Has(user, "RemoteDepositApprove") ? s.E("CheckDepositPermission", "CanApproveDeposit") : 0);
        static IEnumerable<JsonObject> Deposits(BankState s, Req r) =>
            Arr(s.Seed, "RemoteDeposit.Deposits").Where(d => !Bool(d, "Deleted") && Has(r.User, "RemoteDeposit") && Sees(r.User, d["Account"]));
        static IEnumerable<JsonObject> DepositItems(BankState s, JsonObject d) =>
            Arr(s.Seed, "RemoteDeposit.Items").Where(i => !Bool(i, "Deleted") && Str(i, "DepositKey") == Str(d, "Key"));
        static bool IsStatus(BankState s, JsonObject d, string names) => names.Split(',').Any(n => Int(d, "Status") == s.E("CheckDepositStatusEnum", n));

        static JsonObject DepositOut(BankState s, Req r, JsonObject d)
        {
            var o = d.DeepClone().AsObject(); var items = DepositItems(s, d).ToList(); int st = Int(d, "Status");
            var status = Glyph(s, "CheckDepositStatusEnum", st);
            status["DetailName"] = s.Name("CheckDepositStatusEnum", st) switch { "Open" => "Open for items", "InReview" => "Waiting for approval", "Processing" => "Being processed", _ => "Completed" };
            o["Status"] = status;
            o["Items"] = Page(items.Select(i => ItemOut(s, d, i, false)), 0, Math.Max(items.Count, 1));
            o["TotalAmount"] = items.Sum(i => Dec(i, "Amount") ?? 0); o["TotalItems"] = items.Count;
            o["Actions"] = DepositPermissions(s, r.User); o["DetailsLoaded"] = true;
            return o;
        }

        static JsonObject ItemOut(BankState s, JsonObject deposit, JsonObject i, bool withImages)
        {
            var o = i.DeepClone().AsObject();
            o["ValidatedAmount"] = Dec(i, "Amount"); o["Valid"] = true; o["ValidationMessages"] = new JsonArray();
            o["Images"] = new JsonArray(Arr(s.Seed, "RemoteDeposit.Images").Where(m => Str(m, "ItemKey") == Str(i, "Key")).Select(m =>
            {
                var c = m.DeepClone().AsObject(); if (!withImages) c["Data"] = null; return (JsonNode)c;
            }).ToArray());
            o["Actions"] = IsStatus(s, deposit, "Open") ? s.E("CheckDepositItemPermission", "CanUpdateItems|CanRetakeImage") : 0;
            return o;
        }

        /// <summary>Checks and copies a deposit's location, account and custom fields from the request.</summary>
        static void ApplyDeposit(BankState s, Req r, JsonObject d)
        {
            var b = r.Body; var errors = new List<string>();
            var location = Arr(s.Seed, "RemoteDeposit.Locations").FirstOrDefault(l => Str(l, "Key") == Str(b, "Location.Key"));
            if (location == null) errors.Add("Location is required.");
            var account = location == null ? null : Arr(location, "Accounts").FirstOrDefault(a => Str(a, "Key") == Str(b, "Account.Key") && Sees(r.User, a));
            if (account == null) errors.Add("Account is required.");
            var fields = new JsonArray();
            foreach (var cf in Arr(s.Seed, "RemoteDeposit.CustomFields"))
            {
                var value = Str(Arr(b, "CustomFields").FirstOrDefault(x => Str(x, "Key") == Str(cf, "Key")), "Value");
                if (Bool(cf, "Validation.Required") && string.IsNullOrWhiteSpace(value)) errors.Add(Str(cf, "Label") + " is required.");
                else if (Int(cf, "Validation.MaxLength") > 0 && (value ?? "").Length > Int(cf, "Validation.MaxLength")) errors.Add(Str(cf, "Validation.ErrorMessage"));
                var f = cf.DeepClone().AsObject(); f["Value"] = value; fields.Add(f);
            }
            if (errors.Count > 0) throw Invalid(errors);
            d["Location"] = new JsonObject { ["Key"] = Str(location, "Key"), ["Id"] = Int(location, "Id"), ["Label"] = Str(location, "Label") };
            d["Account"] = account.DeepClone(); d["CustomFields"] = fields;
        }

        static void MapDeposit(RouteGroupBuilder g, BankState s)
        {
            Func<Req, JsonObject> list = r =>
            {
                var f = At(r.Body, "Filter");
                var statuses = Enums(s, f, "Status", "CheckDepositStatusEnum"); var locations = Arr(f, "Location").Select(l => Str(l, "Key")).ToList();
                return Page(Deposits(s, r).Where(d => (statuses.Count == 0 || statuses.Any(x => (x & Int(d, "Status")) != 0))
                    && (locations.Count == 0 || locations.Contains(Str(d, "Location.Key")))
                    && Matches(Str(f, "QuickSearch"), DepositItems(s, d).Sum(i => Dec(i, "Amount") ?? 0), Str(d, "Number"), Str(d, "Location.Label"), Str(d, "Account.Number"), Str(d, "Account.Name")))
                    .Select(d => DepositOut(s, r, d)), r.Skip, r.Take);
            };
            Rest(g, s, "POST", "/api/remotedeposit/initialData", r => new JsonObject
            {
                ["DepositPermissions"] = DepositPermissions(s, r.User),
                ["CustomFields"] = At(s.Seed, "RemoteDeposit.CustomFields").DeepClone(), ["DepositList"] = list(r),
                ["CustomerServiceNumber"] = Str(s.Seed, "CustomerServiceNumber"),
                ["Locations"] = new JsonArray(Arr(s.Seed, "RemoteDeposit.Locations").Where(l => Arr(l, "Accounts").Any(a => Sees(r.User, a))).Select(l =>
                {
                    var o = l.DeepClone().AsObject(); o["Accounts"] = new JsonArray(Arr(l, "Accounts").Where(a => Sees(r.User, a)).Select(a => a.DeepClone()).ToArray()); return (JsonNode)o;
                }).ToArray()),
            });
            Rest(g, s, "GET", "/api/remotedeposit/deposit/list", list);
            Rest(g, s, "POST", "/api/remotedeposit/deposit/list/search", list);

            Func<Req, string, JsonObject> find = (r, key) => Deposits(s, r).FirstOrDefault(d => Str(d, "Key") == key) ?? throw NotFound("deposit");
            Action<Req, int> need = (r, permission) =>
            {
                if ((DepositPermissions(s, r.User) & permission) != permission) throw new ApiError(403, "You are not permitted to do this for deposits.");
            };
            int create = s.E("CheckDepositPermission", "CanCreateDeposit"), approve = s.E("CheckDepositPermission", "CanApproveDeposit");
            Rest(g, s, "POST", "/api/remotedeposit/deposit", r =>
            {
                need(r, create);
                var all = Arr(s.Seed, "RemoteDeposit.Deposits").ToList();
                var d = new JsonObject
                {
                    ["Key"] = s.NewKey("DP"), ["Id"] = all.Count + 1, ["Number"] = (all.Select(x => long.TryParse(Str(x, "Number"), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1).ToString(),
                    ["Status"] = s.E("CheckDepositStatusEnum", "Open"), ["Deleted"] = false,
                };
                ApplyDeposit(s, r, d);
                List(s.Seed, "RemoteDeposit.Deposits").Insert(0, d);
                return DepositOut(s, r, d);
            });
            Rest(g, s, "GET", "/api/remotedeposit/deposit/{key}", r => DepositOut(s, r, find(r, r.R("key"))));
            Rest(g, s, "PUT", "/api/remotedeposit/deposit/{key}", r =>
            {
                need(r, create); var d = find(r, r.R("key"));
                if (!IsStatus(s, d, "Open")) throw new ApiError(400, "Only an open deposit can be changed.");
                ApplyDeposit(s, r, d);
                return DepositOut(s, r, d);
            });
            Rest(g, s, "DELETE", "/api/remotedeposit/deposit/{key}", r =>
            {
                need(r, create); var d = find(r, r.R("key"));
                if (!IsStatus(s, d, "Open,InReview")) throw new ApiError(400, "A deposit being processed cannot be deleted.");
                d["Deleted"] = true;
                return DepositOut(s, r, d);
            });
            Func<Req, string, string, string, int, object> move = (r, from, to, error, permission) =>
            {
                need(r, permission); var d = find(r, r.R("key"));
                if (!IsStatus(s, d, from)) throw new ApiError(400, error);
                if (!DepositItems(s, d).Any()) throw new ApiError(400, "Add at least one check to the deposit first.");
                d["Status"] = s.E("CheckDepositStatusEnum", to);
                return DepositOut(s, r, d);
            };
            Rest(g, s, "POST", "/api/remotedeposit/deposit/{key}/approve", r => move(r, "Open,InReview", "Processing", "Only an open or in-review deposit can be approved.", approve));
            Rest(g, s, "POST", "/api/remotedeposit/deposit/{key}/reject", r => move(r, "InReview,Processing", "Open", "Only a submitted deposit can be rejected.", approve));
            Rest(g, s, "POST", "/api/remotedeposit/deposit/{key}/complete", r =>
            {
                var d = find(r, r.R("key"));
                if (IsStatus(s, d, "Processing")) return move(r, "Processing", "Complete", "", approve);
                bool approved = string.Equals(r.Q("approve"), "true", StringComparison.OrdinalIgnoreCase) && (DepositPermissions(s, r.User) & approve) != 0;
                return move(r, "Open", approved ? "Processing" : "InReview", "Only an open or processing deposit can be completed.", create);
            });

            // Items and their images; the images are kept as sent (base64) and returned as such.
            Func<Req, string, (JsonObject item, JsonObject deposit)> findItem = (r, key) =>
            {
                var i = Arr(s.Seed, "RemoteDeposit.Items").FirstOrDefault(x => !Bool(x, "Deleted") && Str(x, "Key") == key) ?? throw NotFound("item");
                return (i, find(r, Str(i, "DepositKey")));
            };
            Action<JsonObject, Req> openOnly = (d, r) =>
            {
                need(r, create);
                if (!IsStatus(s, d, "Open")) throw new ApiError(400, "Items can be changed only while the deposit is open.");
            };
            Action<Req, JsonObject> applyItem = (r, i) =>
            {
                var amount = Dec(r.Body, "Amount");
                if (amount == null || amount <= 0) throw Invalid(new List<string> { "Amount is required." });
                i["Amount"] = amount; i["CustomFields"] = At(r.Body, "CustomFields")?.DeepClone() ?? new JsonArray();
            };
            Func<JsonObject, JsonNode, JsonObject> storeImage = (item, img) =>
            {
                var images = List(s.Seed, "RemoteDeposit.Images"); int face = s.EnumOf(At(img, "Face"), "ImageFace");
                foreach (var old in Arr(s.Seed, "RemoteDeposit.Images").Where(m => Str(m, "ItemKey") == Str(item, "Key") && Int(m, "Face") == face).ToList()) images.Remove(old);
                var m = new JsonObject { ["Key"] = s.NewKey("IM"), ["Id"] = images.Count + 1, ["ItemKey"] = Str(item, "Key"), ["Face"] = face, ["Color"] = Int(img, "Color"), ["Type"] = Int(img, "Type"), ["Data"] = Str(img, "Data") };
                images.Add(m);
                return m;
            };
            Rest(g, s, "POST", "/api/remotedeposit/item", r =>
            {
                var d = find(r, Str(r.Body, "DepositKey")); openOnly(d, r);
                var images = Arr(r.Body, "Images").Where(m => !string.IsNullOrEmpty(Str(m, "Data"))).ToList();
                var i = new JsonObject
                {
                    ["Key"] = s.NewKey("DI"), ["DepositKey"] = Str(d, "Key"), ["Number"] = (DepositItems(s, d).Count() + 1).ToString(),
                    ["ItemType"] = "Check", ["IsVirtualCredit"] = false, ["Deleted"] = false,
                };
                if (!new[] { "Front", "Back" }.All(f => images.Any(m => s.EnumOf(At(m, "Face"), "ImageFace") == s.E("ImageFace", f))))
                    throw Invalid(new List<string> { "Front and back images of the check are required." });
                applyItem(r, i);
                List(s.Seed, "RemoteDeposit.Items").Add(i);
                foreach (var m in images) storeImage(i, m);
                return ItemOut(s, d, i, false);
            });
            Rest(g, s, "GET", "/api/remotedeposit/item/{key}", r =>
            {
                var (i, d) = findItem(r, r.R("key"));
                return ItemOut(s, d, i, string.Equals(r.Q("IncludeImageData"), "true", StringComparison.OrdinalIgnoreCase));
            });
            Rest(g, s, "PUT", "/api/remotedeposit/item/{key}", r =>
            {
                var (i, d) = findItem(r, r.R("key")); openOnly(d, r); applyItem(r, i);
                return ItemOut(s, d, i, false);
            });
            Rest(g, s, "DELETE", "/api/remotedeposit/item/{key}", r =>
            {
                var (i, d) = findItem(r, r.R("key")); openOnly(d, r); i["Deleted"] = true;
                return ItemOut(s, d, i, false);
            });
            Rest(g, s, "POST", "/api/remotedeposit/image", r =>
            {
                var (i, d) = findItem(r, Str(r.Body, "ItemKey")); openOnly(d, r);
                if (string.IsNullOrEmpty(Str(r.Body, "Data"))) throw Invalid(new List<string> { "The image is empty." });
                return storeImage(i, r.Body);
            });
            Rest(g, s, "PUT", "/api/remotedeposit/image/{key}", r =>
            {
                var old = Arr(s.Seed, "RemoteDeposit.Images").FirstOrDefault(m => Str(m, "Key") == r.R("key")) ?? throw NotFound("image");
                var (i, d) = findItem(r, Str(old, "ItemKey")); openOnly(d, r);
                if (string.IsNullOrEmpty(Str(r.Body, "Data"))) throw Invalid(new List<string> { "The image is empty." });
                old["Data"] = Str(r.Body, "Data"); old["Face"] = s.EnumOf(At(r.Body, "Face"), "ImageFace");
                return old;
            });
            Rest(g, s, "GET", "/api/remotedeposit/image", r =>
            {
                var m = Arr(s.Seed, "RemoteDeposit.Images").FirstOrDefault(x => Str(x, "Key") == r.Q("key")) ?? throw NotFound("image");
                findItem(r, Str(m, "ItemKey"));
                return m;
            });
        }
    }
}
