/*
 * Validates a DatePicker by forwarding each DateSelected event to the base validation, with the
 * event's NewDate as the value.
 */
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
	public class DatePickerValidationBehavior : BaseValidationBehavior
	{
		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);

			((DatePicker) Control).DateSelected += OnInputChanged;
		}

		protected override void OnDetachingFrom(View bindable)
		{
			base.OnDetachingFrom(bindable);

			((DatePicker) Control).DateSelected -= OnInputChanged;
		}

		protected override void OnInputChanged(object sender, EventArgs args)
		{
			// The cast requires the DateChangedEventArgs that DateSelected supplies.
			base.OnInputChanged(sender, new ValidationInputEventArgs()
			{
				NewValue = ((DateChangedEventArgs) args).NewDate
			});
		}
	}
}
