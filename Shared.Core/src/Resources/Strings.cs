/*
 * Holds fixed messages with no placeholders, for generic item actions, the app review prompt and a
 * feedback failure. Several names match fields in CheckDepositStrings but hold different text, so
 * the wording shown depends on which class a caller reads.
 */
namespace Shared.Core.Resources
{
  public class Strings
  {
    public Strings() { }
    /// <summary>
    /// Localized values
    /// </summary>
    public static string ItemSentSuccess = "Item successfully sent";
    public static string ItemCreatedSuccess = "Item successfully created";
    public static string ItemDeletedSuccess = "Item successfully marked as deleted";
    public static string ItemUndeletedSuccess = "Item successfully marked as undeleted";
    public static string ItemEditedSuccess = "Item successfully edited";
    public static string ItemRejectedSuccess = "Item successfully rejected";
    public static string ItemApprovedSuccess = "Item successfully approved";
    public static string ItemRemovedSuccess = "Item successfully removed";
    public static string ItemConfirmedSuccess = "Item successfully confirmed";
    public static string ItemCancelledSuccess = "Item successfully cancelled";
    public static string ItemReturnedSuccess = "Item successfully marked as returned";
    public static string ItemPaidSuccess = "Item successfully marked as paid";
    public static string ItemDeleteConfirmation = "Are you sure you want to delete this item?";
    public static string ItemUnDeleteConfirmation = "Are you sure you want to undelete this item?";
    /// <summary>
    /// Worded differently from the CheckDepositStrings field of the same name.
    /// </summary>
    public static string ChangesLossConfirmation = "Leaving may cause you to lose changes. Are you sure?";
    /// <summary>
    /// Phrased as a yes/no question.
    /// </summary>
    public static string DisplayReviewConfirmation = "Hope you are enjoying the app. Is it working well for you?";
    /// <summary>
    /// The only failure message here; the other fields report success or ask for confirmation.
    /// </summary>
    public static string ReviewFeedbackFail = "Failed to send app feedback.";
  }
}
