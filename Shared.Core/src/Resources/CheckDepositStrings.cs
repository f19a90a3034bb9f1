/*
 * Holds user-facing messages for check deposit actions as static strings. Most of them carry a {0}
 * slot for the thing acted on. The fields are not readonly, so any assignment replaces the text
 * for every later reader.
 */
namespace Shared.Core.Resources
{
  public class CheckDepositStrings
  {
    public CheckDepositStrings() { }

    /// <summary>
    /// Localized strings with placeholder for item and/or deposit
    /// </summary>
    public static string ItemCreatedSuccess = "{0} successfully created";
    /// <summary>
    /// Example: string.Format(ItemCreatedFail, "deposit") gives "Failed to create the deposit".
    /// </summary>
    public static string ItemCreatedFail = "Failed to create the {0}";
    public static string ItemDeletedSuccess = "{0} successfully deleted";
    public static string ItemDeletedFail = "Failed to delete the {0}";
    public static string ItemUndeletedSuccess = "{0} successfully undeleted";
    public static string ItemEditedSuccess = "{0} successfully updated";
    public static string ItemEditedFail = "Failed to update the {0}";


    public static string ItemRejectedSuccess = "{0} successfully rejected and reset to open";
    public static string ItemRejectedFail = "Failed to reject the {0}";
    public static string ItemApprovedSuccess = "{0} successfully approved and transmitted";
    public static string ItemApprovedFail = "Failed to approve and transmit the {0}";
    public static string ItemCompletedSuccess = "{0} successfully completed";
    public static string ItemCompletedFail = "Failed to complete the {0}";
    /// <summary>
    /// The prompts take the noun too: "item" gives "Are you sure you want to delete this item?".
    /// </summary>
    public static string ItemDeleteConfirmation = "Are you sure you want to delete this {0}?";
    public static string ItemUnDeleteConfirmation = "Are you sure you want to undelete this {0}?";
    /// <summary>
    /// Has no {0} slot, so it reads the same whatever is passed to string.Format.
    /// </summary>
    public static string ChangesLossConfirmation = "Are you sure?  Leaving will cancel your changes.";

    public static string RetakeErrorMessage = "Cannot retake the photo for this item";
  }
}
