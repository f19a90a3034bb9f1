/*
 * Carries a check-deposit request: an account row, an amount and both sides of the check, all as
 * strings. The parameterless constructor starts every field as an empty string instead of null.
 */
namespace Shared.Core.Service.Request
{
	public class DepositCheck
	{
		public string AccountRow { get; set; }
		public string Amount { get; set; }
		public string FrontSideCheck { get; set; }
		public string BackSideCheck { get; set; }

        public DepositCheck()
        {
            this.AccountRow = "";
            this.Amount = "";
            this.FrontSideCheck = "";
            this.BackSideCheck = "";
        }

        public DepositCheck(string accountRow, string amount, string frontSideCheck, string backSideCheck)
        {
            this.AccountRow = accountRow;
            this.Amount = amount;
            this.FrontSideCheck = frontSideCheck;
            this.BackSideCheck = backSideCheck;
        }
    }
}
