/*
 * Declares fetching the account list for a given PosPayAccountListType, returned as an
 * IList<Account>.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Models.Enums;

namespace Shared.Core.Interfaces
{
    public interface IPosPayAccountService
    {
        Task<IList<Account>> GetAccountListAsync(PosPayAccountListType listType);
    }
}
