/*
 * Validates a NullableDatePicker on each DateSelected event, reading NullableDate from the control
 * instead of using the event arguments.
 */
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using System;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
    public class NullableDatePickerValidationBehavior : BaseValidationBehavior
    {
        protected override void OnAttachedTo(View bindable)
        {
            // Subscription happens after the base attach has set Control, and OnDetachingFrom
            // removes it in the same way.
            base.OnAttachedTo(bindable);

            ((NullableDatePicker)Control).DateSelected += OnInputChanged;
        }

        protected override void OnDetachingFrom(View bindable)
        {
            base.OnDetachingFrom(bindable);

            ((NullableDatePicker)Control).DateSelected -= OnInputChanged;
        }

        protected override void OnInputChanged(object sender, EventArgs args)
        {
            base.OnInputChanged(sender, new ValidationInputEventArgs()
            {
                NewValue = ((NullableDatePicker)Control).NullableDate
            });
        }
    }
}
