/*
 * Validates a MoneyEntry: each AmountChanged event is forwarded to the base validation with the
 * event's NewAmount as the value.
 */
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
	public class MoneyEntryValidationBehavior : BaseValidationBehavior
	{
		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);

			((MoneyEntry) Control).AmountChanged += OnInputChanged;
		}

		protected override void OnDetachingFrom(View bindable)
		{
			base.OnDetachingFrom(bindable);

			((MoneyEntry) Control).AmountChanged -= OnInputChanged;
		}

		protected override void OnInputChanged(object sender, EventArgs args)
		{
			// The cast expects the AmountChangedEventArgs that AmountChanged passes.
			var input = (AmountChangedEventArgs) args;

			base.OnInputChanged(sender, new ValidationInputEventArgs()
			{
				NewValue = input.NewAmount
			});
		}
	}
}
