using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    /// <summary>
    /// Supplies the lists of accounts that ACH positive pay screens use.
    /// </summary>
    public class AchPosPayAccountService : IAchPosPayAccountService
    {
        private readonly ISession _session;

        /// <summary>
        /// AchPosPayAccountService constructor, allow to instantiate AchPosPayAccountService instance.
        /// </summary>
        /// <param name="session"></param>
        public AchPosPayAccountService(ISession session)
        {
            _session = session;
        }


        /// <summary>
        /// Get a list of accounts from the API, according to the specified list type.
        /// </summary>
        /// <param name="listType"></param>
        /// <returns>
        /// A task whose result is an IList of type Account.
        /// </returns>
        /// <exception cref="System.NotImplementedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TrackedException"></exception>
        /// <exception cref="Shared.Core.Helpers.TransientException"></exception>
        /// <exception cref="System.OperationCanceledException"></exception>
        public async Task<IList<Account>> GetAccountListAsync(AchPosPayAccountListType listType)
        {
            // The enum name, not its number, goes into the route, so renaming an enum member
            // changes the URL that is requested.
            return (await _session.SendRestApiRequestAsync<List<Account>>(string.Format(Urls.AchPosPayAccountsList, listType.ToString()), HttpMethod.Get)).Item2;
        }
    }
}
