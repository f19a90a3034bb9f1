/*
 * Feeds a Picker's selection into the shared validation behavior: when the selected index changes,
 * the currently selected item is passed on as the new value to validate.
 */
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
    public class PickerValidationBehavior : BaseValidationBehavior
    {
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            ((Picker)Control).SelectedIndexChanged += OnInputChanged;
        }

        protected override void OnDetachingFrom(View bindable)
        {
            base.OnDetachingFrom(bindable);
            ((Picker)Control).SelectedIndexChanged -= OnInputChanged;
        }

        protected override void OnInputChanged(object sender, EventArgs args)
        {
            // The base handler receives the selected item, which is null while nothing is
            // selected.
            base.OnInputChanged(sender, new ValidationInputEventArgs { NewValue = ((Picker)Control).SelectedItem });
        }
    }
}
