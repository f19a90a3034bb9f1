using System;

namespace Shared.Core.Models.Enums
{
    /// <summary>
    /// The name is sent in the accounts URL (/api/pospay/accounts/{listType}).
    /// </summary>
    public enum PosPayAccountListType
    {
        ManageIssued
    }

    public enum PosPayDecisionItemStatus
    {
        Undecided,
        Pay,
        Return
    }

    public enum PosPayDecisionPermission
    {
    }

    public enum PosPayIssuedItemPermission
    {
    }

    public enum PosPayIssuedItemProcessedStatusEnum
    {
    }

    public enum PosPayIssuedItemStatusEnum
    {
        InReview
    }

    public enum PosPayIssuedItemSummaryStatusEnum
    {
        InReview,
        ReadyForProcessing,
        ProcessedSuccess,
        AnyFailed
    }

    /// <summary>
    /// Flags: AllIndividual holds the single-item types and All every type; the code tests
    /// membership with AllIndividual.HasFlag(type).
    /// </summary>
    [Flags]
    public enum PosPayIssuedItemSummaryTypeEnum
    {
        Issued = 1,
        Void = 2,
        AllIndividual = Issued | Void,
        Batch = 4,
        All = AllIndividual | Batch
    }

    /// <summary>
    /// Converted to PosPayIssuedItemSummaryTypeEnum by name (ConvertEnum), so the names match.
    /// </summary>
    public enum PosPayIssuedItemTypeEnum
    {
        Issued = 1,
        Void = 2
    }

    [Flags]
    public enum PosPayStatusPermission
    {
        CanCreateIssued = 1
    }

    [Flags]
    public enum PosPayUiOption
    {
        None = 0,
        DecisionShowIssuedPayee = 1,
        DecisionShowPresentedPayee = 2
    }
}
