/*
 * Fetches the daily summary asynchronously; it takes no parameters.
 */
using System.Threading.Tasks;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    public interface IDailySummaryService
    {
        Task<DailySummary> GetItemsAsync(); 
    }
}
