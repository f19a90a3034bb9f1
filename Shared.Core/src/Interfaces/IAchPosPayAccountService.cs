/*
 * Loads a list of accounts asynchronously, selecting the kind of list with the given list type.
 */
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Core.Interfaces
{
    public interface IAchPosPayAccountService
    {
        Task<IList<Account>> GetAccountListAsync(AchPosPayAccountListType listType);
    }
}
