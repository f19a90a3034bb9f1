/*
 * Pairs an account number with its ABA routing number.
 */
namespace Shared.Core.Models
{
    public class RemitterAccount
    {
        public string AccountNumber { get; set; }
        public string AbaNumber { get; set; }

    }
}
