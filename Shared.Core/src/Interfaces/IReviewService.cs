/*
 * Declares showing a review prompt, with an optional URL, and sending feedback text.
 */
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IReviewService
    {
        Task<bool> DisplayAsync(bool skipInitial, string url = null);
        Task<bool> SendFeedback(string feedback);
    }
}
