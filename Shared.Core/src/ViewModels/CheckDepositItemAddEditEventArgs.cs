/*
 * Event data that carries an action value, a deposit and one of that deposit's items.
 */
using System;
using Shared.Core.Models;
using Shared.Core.Models.Enums;

namespace Shared.Core.ViewModels
{
	public class CheckDepositItemAddEditEventArgs : EventArgs
	{
		public ActionMethod Action { get; set; }
		public CheckDeposit Deposit { get; set; }
		public CheckDepositItem Item { get; set; }
	}
}
