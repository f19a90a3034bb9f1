/*
 * Validates a ListViewPicker: every SelectedItemChanged event runs the base validation with the
 * picker's current SelectedItem.
 */
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
	public class ListViewPickerValidationBehavior : BaseValidationBehavior
	{
		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);

			((ListViewPicker) Control).SelectedItemChanged += OnInputChanged;
		}

		protected override void OnDetachingFrom(View bindable)
		{
			base.OnDetachingFrom(bindable);

			((ListViewPicker) Control).SelectedItemChanged -= OnInputChanged;
		}

		protected override void OnInputChanged(object sender, EventArgs args)
		{
			// The value comes from the control, not the event arguments, so any args type works.
			base.OnInputChanged(sender, new ValidationInputEventArgs()
			{
				NewValue = ((ListViewPicker) Control).SelectedItem,
			});
		}
	}
}
