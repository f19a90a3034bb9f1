/*
 * Enumerations for ACH positive pay: list types and item statuses, plus permission and UI option
 * sets whose members are separate bits that combine.
 */
using System;

namespace Shared.Core.Models.Enums
{
    /// <summary>
    /// The name is sent in the accounts URL (/api/achpospay/accounts/{listType}).
    /// </summary>
    public enum AchPosPayAccountListType
    {
        ManagePreAuth
    }

    public enum AchPosPayDecisionItemPreAuthItemStatus
    {
        ActivePreAuthorization = 1
    }

    /// <summary>
    /// NotSet takes 0, so Undecided is 1, Pay is 2 and Return is 3.
    /// </summary>
    public enum AchPosPayDecisionItemStatusEnum
    {
        NotSet,
        Undecided,
        Pay,
        Return
    }

    public enum AchPosPayDecisionPermission
    {
    }

    public enum AchPosPayPreAuthItemStatusEnum
    {
        Active,
        InReview,
        AnyPending,
        Expired
    }

    [Flags]
    public enum AchPosPayPreAuthPermission
    {
        Manage = 1
    }

    [Flags]
    public enum AchPosPayStatusPermission
    {
        Manage = 1,
        CreatePreAuthorization = 2
    }

    /// <summary>
    /// Each option is its own bit, so any mix fits in one value: all three together make 7.
    /// </summary>
    [Flags]
    public enum AchPosPayUiOption
    {
        ShowDecisionReturnReason = 1,
        HasPreAuthDualControl = 2,
        AllowPreAuthInProgress = 4
    }
}
