/*
 * A key-and-label location with the accounts that belong to it.
 */
using System.Collections.Generic;

namespace Shared.Core.Models
{
	public class Location : KeyLabelModel
	{
		public ICollection<Account> Accounts { get; set; }
	}
}
