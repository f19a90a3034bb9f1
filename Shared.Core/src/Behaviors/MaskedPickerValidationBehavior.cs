/*
 * Validates a MaskedPicker on each SelectedIndexChanged event, passing MaskedSelectedItem rather
 * than the index to the base validation.
 */
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
    public class MaskedPickerValidationBehavior : BaseValidationBehavior
    {
        protected override void OnAttachedTo(View bindable)
        {
            // The Control casts throw InvalidCastException if the behavior is attached to any
            // other view type.
            base.OnAttachedTo(bindable);

            ((MaskedPicker)Control).SelectedIndexChanged += OnInputChanged;
        }

        protected override void OnDetachingFrom(View bindable)
        {
            base.OnDetachingFrom(bindable);

            ((MaskedPicker)Control).SelectedIndexChanged -= OnInputChanged;
        }

        protected override void OnInputChanged(object sender, EventArgs args)
        {
            // The args are replaced by the control's current MaskedSelectedItem.
            base.OnInputChanged(sender, new ValidationInputEventArgs()
            {
                NewValue = ((MaskedPicker)Control).MaskedSelectedItem,
            });
        }
    }
}
