/*
 * Declares fetching one PosPayIssuedItemBatch by its string key.
 */
using System.Threading.Tasks;
using Shared.Core.Models;

namespace Shared.Core.Interfaces
{
    public interface IPosPayIssuedItemBatchesService
    {
        Task<PosPayIssuedItemBatch> GetBatchesAsync(string key);
    }
}
