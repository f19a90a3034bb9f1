/*
 * Validates a CheckDepositImageView: each ImageChanged event runs the base validation with the
 * control's current Image as the new value.
 */
using Shared.Core.Interfaces;
using System;
using Shared.Core.Controls;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
	public class CheckDepositImageViewValidationBehavior : BaseValidationBehavior
	{
		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);

			((CheckDepositImageView)Control).ImageChanged += OnInputChanged;
        }

		protected override void OnDetachingFrom(View bindable)
		{
			base.OnDetachingFrom(bindable);

			((CheckDepositImageView)Control).ImageChanged -= OnInputChanged;
		}

		protected override void OnInputChanged(object sender, EventArgs args)
		{
			// The incoming event args are ignored; the value is read from the control itself.
			base.OnInputChanged(sender, new ValidationInputEventArgs()
			{
				NewValue = ((CheckDepositImageView)Control).Image
			});
		}
	}
}
