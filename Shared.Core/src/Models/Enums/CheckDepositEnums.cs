/*
 * Enumerations for check deposits: permission and status flag sets whose members are separate
 * bits, plus choices for field input, image face and validation.
 */
using System;

namespace Shared.Core.Models.Enums
{
    [Flags]
    public enum CheckDepositItemPermission
    {
        CanUpdateItems = 1,
        CanRetakeImage = 2
    }

    public enum CheckDepositItemStatusEnum
    {
    }

    [Flags]
    public enum CheckDepositPermission
    {
        None = 0,
        CanViewDeposit = 1,
        CanCreateDeposit = 2,
        CanApproveDeposit = 4
    }

    /// <summary>
    /// Flags: the views test the status with the HasEnumFlag converters (Complete).
    /// </summary>
    [Flags]
    public enum CheckDepositStatusEnum
    {
        /// <summary>
        /// Each status has its own bit, so a combined status such as Open | InReview is 3, and a
        /// test for Complete checks bit 8.
        /// </summary>
        Open = 1,
        InReview = 2,
        Processing = 4,
        Complete = 8
    }

    public enum CheckDepositUiOption
    {
    }

    public enum FieldInputOption
    {
        Currency = 1,
        Dropdown = 2
    }

    public enum ImageColor
    {
    }

    public enum ImageFace
    {
        Front,
        Back
    }

    public enum ImageType
    {
    }

    public enum ItemValidationOption
    {
    }
}
