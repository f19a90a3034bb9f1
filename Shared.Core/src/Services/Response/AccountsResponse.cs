/*
 * Names Pager<Account> as a response type and adds no members.
 */
using Shared.Core.Models;
using Shared.Core.Models.Common;

namespace Shared.Core.Services.Response
{
    public class AccountsResponse : Pager<Account>
    {
        public AccountsResponse()
        {
        }
    }
}
