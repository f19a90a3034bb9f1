/*
 * Names the actions a bridge request can ask for, from menu, spinner, modal and content changes to
 * mail, phone, app hand-off and item-list screens. ILayoutManager.GetNativeOverride takes one.
 */
namespace Shared.Core.Models
{
    public enum BridgeAction
    {
        /// <summary>
        /// Every member has an explicit value from 0 to 42 with no gaps, so reordering members
        /// leaves the values unchanged; NoAction is the default.
        /// </summary>
        NoAction = 0,
        ViewToHandle = 1,
        MailTo = 2,
        Tel = 3,
        StartSpinner = 4,
        StopSpinner = 5,
        ShowMenu = 6,
        HideMenu = 7,
        ToggleMenu = 8,
        ShowOkDialog = 9,
        LoadFrontPhoto = 10,
        LoadBackPhoto = 11,
        TakePhoto = 12,
        DepositCheckSend = 13,
        Logout = 14,
        ShowToast = 15,
        SessionTimeout = 16,
        Login = 17,
        LoadContentMain = 18,
        LoadContentTarget = 19,
        ShowModal = 20,
        HideModal = 21,
        ToggleContent = 22,
        ShowDiagnostics = 23,
        LandingPage = 24,
        ShowFullModal = 25,
        HideFullModal = 26,
        ManageUser = 27,
        PosPayDecisionItemList = 28,
        PosPayIssuedItemEdit = 29,
        PosPayIssuedItemList = 30,
        AchPosPayDecisionItemList = 31,
        AchPosPayPreAuthItemList = 32,
        ReturnItemsList = 33,
        DailySummary = 34,
        PosPayIssuedItemListInReview = 35,
        AchPosPayPreAuthItemListInReview = 36,
        SessionLocked = 37,
        CheckDeposit = 38,
        ApplicationUnauthorized = 39,
        ActionComplete = 40,
        OpenApp = 41,
        OpenAppStore = 42
    }
}
