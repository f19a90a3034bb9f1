/*
 * Declares one async step that takes and returns an ApiSignOnIDResponse.
 */
using System.Threading.Tasks;
using Shared.Core.Service.Response;

namespace Shared.Core.Interfaces
{
    public interface IPostSignOnService
    {
        Task<ApiSignOnIDResponse> PerformAsync(ApiSignOnIDResponse response);
    }
}
