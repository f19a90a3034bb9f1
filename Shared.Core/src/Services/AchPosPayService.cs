using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Resources;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    /// <summary>
    /// Reads the ACH positive pay status and the initial data for its screens.
    /// </summary>
    public class AchPosPayService : IAchPosPayService
    {
        private readonly ISession _session;

        /// <summary>
        /// AchPosPayService constructor, allow to instantiate AchPosPayService instance.
        /// </summary>
        /// <param name="session"></param>
        public AchPosPayService(ISession session)
        {
            _session = session;
        }


        /// <summary>
        /// Get the ACH POS PAY status from the API.
        /// </summary>
        /// <returns>
        /// A task whose result is an AchPosPayStatus instance.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayStatus> GetStatusAsync()
        {
            // Only the payload is returned; the MobileResponse half is discarded.
            return (await _session.SendRestApiRequestAsync<AchPosPayStatus>(Urls.AchPosPayStatus, HttpMethod.Get)).Item2;
        }

        /// <summary>
        /// Get a AchPosPay initial data.
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// A task whose result is an AchPosPayInitialData instance.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<AchPosPayInitialData> GetInitialDataAsync(ListInitialDataConfig model)
        {
            // The config model is passed along with a GET; how it is sent depends on the session.
            return (await _session.SendRestApiRequestAsync<AchPosPayInitialData>(Urls.AchPosPayInitialData, HttpMethod.Get, model)).Item2;
        }
    }
}
