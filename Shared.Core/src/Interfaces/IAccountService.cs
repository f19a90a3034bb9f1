/*
 * Fetches the front or back image for an account by its key, asynchronously.
 */
using Shared.Core.Models;
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IAccountService
    {
        Task<Base64> GetAccountImageFrontAsync(string key);
        Task<Base64> GetAccountImageBackAsync(string key);
    }
}
