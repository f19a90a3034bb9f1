/*
 * Builds API path strings for diagnostics, review feedback, check deposit, returned items, account
 * images, daily summary, positive pay and ACH positive pay. Every path but
 * DiagnosticsCheckRetrieveContent is Base joined to a fixed path when the type initializes, and
 * the {n} marks follow string.Format's placeholder form. The joins are evaluated once, so
 * assigning a new Base afterwards leaves every derived path unchanged.
 */
namespace Shared.Core.Resources
{
  /// <summary>
  /// Static service urls relative to the service url prefix.
  /// </summary>
  public class Urls
  {
        public Urls() { }

        /// <summary>
        /// Static initializers run in text order, so Base must stay above every field that reads
        /// it. If it were read before its own initializer it would still be null, and the joins
        /// would silently give paths like "/Device/InitialConfig" with no "/api".
        /// </summary>
        public static string Base = "/api";

        #region Diagnostics
        public static string InitialConfig = Urls.Base + "/Device/InitialConfig";

        public static string DiagnosticsSend = Urls.Base + "/Device/SendDiagnosticData";

        public static string DiagnosticsConnectivityCheck = Urls.Base + "/Auth/CheckSession";

        /// <summary>
        /// Not joined to Base, so the path stays "/Content/DiagnosticsContentTest.html".
        /// </summary>
        public static string DiagnosticsCheckRetrieveContent = "/Content/DiagnosticsContentTest.html";
        #endregion

        #region Review
        public static string ReviewSendFeedback = Urls.Base + "/Review/SendFeedback";
        #endregion

        #region Check Deposit
        public static string CheckDepositCreate = Urls.Base + "/remotedeposit/deposit";
        /// <summary>
        /// Example: string.Format(CheckDepositEdit, 42) gives "/api/remotedeposit/deposit/42".
        /// Edit, Delete and GetDeposit hold identical text, so nothing in these strings tells the
        /// three apart.
        /// </summary>
        public static string CheckDepositEdit = Urls.Base + "/remotedeposit/deposit/{0}";
        public static string CheckDepositDelete = Urls.Base + "/remotedeposit/deposit/{0}";
        public static string CheckDepositApprove = Urls.Base + "/remotedeposit/deposit/{0}/approve";
        public static string CheckDepositReject = Urls.Base + "/remotedeposit/deposit/{0}/reject";
        /// <summary>
        /// Has two slots: string.Format(CheckDepositComplete, 7, true) gives
        /// "/api/remotedeposit/deposit/7/complete?approve=True", because bool formats with a
        /// capital letter.
        /// </summary>
        public static string CheckDepositComplete = Urls.Base + "/remotedeposit/deposit/{0}/complete?approve={1}";
        public static string CheckDepositGetDeposit = Urls.Base + "/remotedeposit/deposit/{0}";

        public static string CheckDepositItemCreate = Urls.Base + "/remotedeposit/item";
        /// <summary>
        /// {1} fills the IncludeImageData query value the same way, so a bool gives "True" or
        /// "False".
        /// </summary>
        public static string CheckDepositGetItem = Urls.Base + "/remotedeposit/item/{0}?IncludeImageData={1}";
        public static string CheckDepositItemEdit = Urls.Base + "/remotedeposit/item/{0}";
        public static string CheckDepositItemDelete = Urls.Base + "/remotedeposit/item/{0}";

        /// <summary>
        /// List and search differ only by the "/search" suffix, and neither takes a slot.
        /// </summary>
        public static string CheckDepositList = Urls.Base + "/remotedeposit/deposit/list";
        public static string CheckDepositListSearch = Urls.Base + "/remotedeposit/deposit/list/search";

        public static string CheckDepositInitialData = Urls.Base + "/remotedeposit/initialData";

        public static string CheckDepositImageEdit = Urls.Base + "/remotedeposit/image/{0}";
        public static string CheckDepositImageCreate = Urls.Base + "/remotedeposit/image";
        /// <summary>
        /// {0} lands in the query as given, since string.Format does no URL escaping. Characters
        /// such as &amp; or spaces in the key pass through unchanged.
        /// </summary>
        public static string CheckDepositGetImage = Urls.Base + "/remotedeposit/image?key={0}";
        #endregion

        #region Returned Items
        /// <summary>
        /// {0} is the whole query string after "?": "page=1" gives
        /// "/api/returns/returnedItems?page=1", and an empty value leaves a trailing "?".
        /// </summary>
        public static string ReturnItemsList = Urls.Base + "/returns/returnedItems?{0}";
        public static string ReturnItemsListSearch = Urls.Base + "/returns/returnedItems/search";
        public static string ReturnItemsGetItem = Urls.Base + "/returns/returnedItems/{0}";
        public static string ReturnItemsInitialData = Urls.Base + "/returns/initialData";
        #endregion

        #region Account
        /// <summary>
        /// {0} picks the account; the front and back paths differ only in the last segment.
        /// </summary>
        public static string AccountImageFront = Urls.Base + "/account/accountImage/{0}/front";
        public static string AccountImageBack = Urls.Base + "/account/accountImage/{0}/back";
        #endregion

        #region Daily Summary
        /// <summary>
        /// Takes no slot, so it is used as it stands.
        /// </summary>
        public static string DailySummaryList = Urls.Base + "/user/dailySummary";
        #endregion

        #region PosPay
        public static string PosPayStatus = Urls.Base + "/pospay/status";
        public static string PosPayInitialData = Urls.Base + "/pospay/initialData";
        public static string PosPayAccountsList = Urls.Base + "/pospay/accounts/{0}";
        public static string PosPayReturnReasonsList = Urls.Base + "/pospay/returnReasons";

        /// <summary>
        /// Takes a full query string in {0}, like ReturnItemsList.
        /// </summary>
        public static string PosPayIssuedItemsSummaryList = Urls.Base + "/pospay/issuedItems/summaryItems?{0}";
        public static string PosPayIssuedItemsSummaryListSearch = Urls.Base + "/pospay/issuedItems/summaryItems/search";

        public static string PosPayDecisionItemsList = Urls.Base + "/pospay/decisionItems";
        public static string PosPayDecisionItemsListSearch = Urls.Base + "/pospay/decisionItems/search";
        public static string PosPayDecisionItemsPay = Urls.Base + "/pospay/decisionItems/{0}/pay"; // 0 is checkId
        /// <summary>
        /// {0} is the item and {1} fills the segment after "return". For example, (5, "R1") gives
        /// "/api/pospay/decisionItems/5/return/R1".
        /// </summary>
        public static string PosPayDecisionItemsReturn = Urls.Base + "/pospay/decisionItems/{0}/return/{1}";
        public static string PosPayDecisionItemsGetItem = Urls.Base + "/pospay/decisionItems/{0}";

        /// <summary>
        /// GetItem and Delete for a batch share one path, as do Delete, Edit and GetItem for a
        /// single issued item below.
        /// </summary>
        public static string PosPayIssuedItemsBatchGetItem = Urls.Base + "/pospay/batch/{0}";
        public static string PosPayIssuedItemsBatchConfirm = Urls.Base + "/pospay/batch/{0}/confirm";
        public static string PosPayIssuedItemsBatchCancel = Urls.Base + "/pospay/batch/{0}/cancel";
        public static string PosPayIssuedItemsBatchApprove = Urls.Base + "/pospay/batch/{0}/approve";
        public static string PosPayIssuedItemsBatchReject = Urls.Base + "/pospay/batch/{0}/reject";
        public static string PosPayIssuedItemsBatchDelete = Urls.Base + "/pospay/batch/{0}";

        public static string PosPayIssuedItemsDelete = Urls.Base + "/pospay/issuedItems/{0}";
        public static string PosPayIssuedItemsEdit = Urls.Base + "/pospay/issuedItems/{0}";
        public static string PosPayIssuedItemsReject = Urls.Base + "/pospay/issuedItems/{0}/reject";
        public static string PosPayIssuedItemsGetItem = Urls.Base + "/pospay/issuedItems/{0}";
        public static string PosPayIssuedItemsCancel = Urls.Base + "/pospay/issuedItems/{0}/cancel";
        public static string PosPayIssuedItemsCreate = Urls.Base + "/pospay/issuedItems";
        public static string PosPayIssuedItemsApprove = Urls.Base + "/pospay/issuedItems/{0}/approve";
        public static string PosPayIssuedItemsRemove = Urls.Base + "/pospay/issuedItems/{0}/remove";
        #endregion

        #region Ach PosPay
        /// <summary>
        /// Mirrors the positive pay paths under "/achpospay", with preauthorizations in place of
        /// issued items and batches.
        /// </summary>
        public static string AchPosPayStatus = Urls.Base + "/achpospay/status";
        public static string AchPosPayInitialData = Urls.Base + "/achpospay/initialData";
        public static string AchPosPayAccountsList = Urls.Base + "/achpospay/accounts/{0}";
        public static string AchPosPayReturnReasonsList = Urls.Base + "/achpospay/returnReasons";

        public static string AchPosPayDecisionItemsList = Urls.Base + "/achpospay/decisionItems";
        public static string AchPosPayDecisionItemsListSearch = Urls.Base + "/achpospay/decisionItems/search";
        public static string AchPosPayDecisionItemsPay = Urls.Base + "/achpospay/decisionItems/{0}/pay";
        public static string AchPosPayDecisionItemsReturn = Urls.Base + "/achpospay/decisionItems/{0}/return/{1}";
        public static string AchPosPayDecisionItemsGetItem = Urls.Base + "/achpospay/decisionItems/{0}";

        public static string AchPosPayPreAuthItemsCreate = Urls.Base + "/achpospay/preauthorizations";
        /// <summary>
        /// Undelete adds "/undelete" to the id path that Delete, Edit and GetItem share.
        /// </summary>
        public static string AchPosPayPreAuthItemsUndelete = Urls.Base + "/achpospay/preauthorizations/{0}/undelete";
        public static string AchPosPayPreAuthItemsDelete = Urls.Base + "/achpospay/preauthorizations/{0}";
        public static string AchPosPayPreAuthItemsEdit = Urls.Base + "/achpospay/preauthorizations/{0}";
        public static string AchPosPayPreAuthItemsGetItem = Urls.Base + "/achpospay/preauthorizations/{0}";
        /// <summary>
        /// Takes a query string in {0}, as do the other list paths ending in "?{0}".
        /// </summary>
        public static string AchPosPayPreAuthItemsList = Urls.Base + "/achpospay/preauthorizations?{0}";
        public static string AchPosPayPreAuthItemsListSearch = Urls.Base + "/achpospay/preauthorizations/search";
        public static string AchPosPayPreAuthItemsApprove = Urls.Base + "/achpospay/preauthorizations/{0}/approve";
        public static string AchPosPayPreAuthItemsReject = Urls.Base + "/achpospay/preauthorizations/{0}/reject";
        #endregion
  }
}
