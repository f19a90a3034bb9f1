/*
 * Validates an Entry on every TextChanged event, passing the new text to the base validation as
 * the value.
 */
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
	public class EntryValidationBehavior : BaseValidationBehavior
	{
		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);

			((Entry) Control).TextChanged += OnInputChanged;
		}

		protected override void OnDetachingFrom(View bindable)
		{
			base.OnDetachingFrom(bindable);

			((Entry) Control).TextChanged -= OnInputChanged;
		}

		protected override void OnInputChanged(object sender, EventArgs args)
		{
			// Each text change triggers a rule check and a Dirty update.
			base.OnInputChanged(sender, new ValidationInputEventArgs()
			{
				NewValue = ((TextChangedEventArgs) args).NewTextValue
			});
		}
	}
}
