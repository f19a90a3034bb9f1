/*
 * Per-account totals of item counts and amounts, split into overall, void and file figures, with
 * flags for invalid or reverse positive pay accounts and counts of minimum and maximum date
 * violations.
 */
namespace Shared.Core.Models
{
    public class AccountSummary
    {
        public Account Account { get; set; }
        public int TotalItems { get; set; }
        public decimal TotalAmount { get; set; }
        public int TotalVoidItems { get; set; }
        public decimal TotalVoidAmount { get; set; }
        public int TotalFileItems { get; set; }
        public decimal TotalFileAmount { get; set; }
        public bool InvalidAccount { get; set; }
        public bool ReversePosPayAccount { get; set; }
        public int MinDateViolations { get; set; }
        public int MaxDateViolations { get; set; }
    }
}
