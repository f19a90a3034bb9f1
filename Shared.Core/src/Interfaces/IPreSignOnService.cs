/*
 * Declares one async step that takes and returns a SignOnStep.
 */
using System.Threading.Tasks;
using Shared.Core.Service.Request;

namespace Shared.Core.Interfaces
{
    public interface IPreSignOnService
    {
        Task<SignOnStep> PerformAsync(SignOnStep step);
    }
}
