/*
 * One flag saying whether accounts should be fetched.
 */
namespace Shared.Core.Models
{
    public class ListInitialDataConfig
    {
        public bool GetAccounts { get; set; }
    }
}
