/*
 * Lists accounts for a given list type: the enum value's name, from ToString, fills the URL
 * placeholder, and the List from Item2 is returned as an IList.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;

namespace Shared.Core.Services {
    public class PosPayAccountService : IPosPayAccountService {
        readonly ISession _session;

        public PosPayAccountService(ISession session)
            => _session = session;

        public async Task<IList<Account>> GetAccountListAsync(PosPayAccountListType listType) {
            var response = await _session.SendRestApiRequestAsync<List<Account>>(string.Format(Urls.PosPayAccountsList, listType.ToString()), HttpMethod.Get);
            return response.Item2;
        }
    }
}
