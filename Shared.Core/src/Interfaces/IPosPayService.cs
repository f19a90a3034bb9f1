/*
 * Declares loading initial data from a ListInitialDataConfig and reading the current status.
 */
using System.Threading.Tasks;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    public interface IPosPayService
    {
        Task<PosPayInitialData> GetInitialDataAsync(ListInitialDataConfig model);
        Task<PosPayStatus> GetStatusAsync();
    }
}
