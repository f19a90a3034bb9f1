/*
 * Declares modal prompts: an action sheet that returns the chosen button text, alerts with one or
 * two buttons, and a plain message.
 */
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IDialogService
    {
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
        Task DisplayAlert(string title, string message, string cancel);
        Task DisplayMessage(string title, string message);
        /// <summary>
        /// Unlike the cancel-only overload, this one returns Task&lt;bool&gt;; actionSheetForiOS
        /// defaults to false.
        /// </summary>
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel, bool actionSheetForiOS = false);
    }
}
