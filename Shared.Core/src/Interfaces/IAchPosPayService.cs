/*
 * Loads initial list data for a given configuration, and separately reads the current status.
 */
using Shared.Core.Models;
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IAchPosPayService
    {
        Task<AchPosPayInitialData> GetInitialDataAsync(ListInitialDataConfig model);
        Task<AchPosPayStatus> GetStatusAsync();
    }
}
