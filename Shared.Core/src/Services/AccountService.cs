using Shared.Core.Interfaces;
using Shared.Core.Models;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    /// <summary>
    /// Fetches the front and back cheque images for an account item through the shared session.
    /// </summary>
    public class AccountService : IAccountService
    {
        private readonly ISession _session;

        /// <summary>
        /// Account service constructor
        /// </summary>
        /// <param name="session"></param>
        public AccountService(ISession session)
        {
            _session = session;
        }


        /// <summary>
        /// Get the account image front of the cheque.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>
        /// A task whose result is an Base64 instance containing the account image front of the cheque.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<Base64> GetAccountImageFrontAsync(string key)
        {
            // The key is inserted into the URL template unencoded, and only the payload half of
            // the session's response tuple is returned, so the response status is not checked
            // here.
            return (await _session.SendRestApiRequestAsync<Base64>(string.Format(Resources.Urls.AccountImageFront, key), HttpMethod.Get)).Item2;
        }


        /// <summary>
        /// Get the account image back of the cheque.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>
        /// A task whose result is an Base64 instance containing the account image back of the cheque.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<Base64> GetAccountImageBackAsync(string key)
        {
            // Works like the front image request; only the URL template differs.
            return (await _session.SendRestApiRequestAsync<Base64>(string.Format(Resources.Urls.AccountImageBack, key), HttpMethod.Get)).Item2;
        }
    }
}
