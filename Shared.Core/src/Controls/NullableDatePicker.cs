using System;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// A date picker whose date may be unset: NullableDate is null until a date is picked, and a
    /// picked date is written to it before DateSelected reaches other handlers.
    /// </summary>
    public class NullableDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(NullableDatePicker), null, BindingMode.TwoWay, propertyChanged: (b, o, n) =>
        {
            if (n is DateTime date)
                ((NullableDatePicker)b).Date = date;
        });
        public static readonly BindableProperty ShowIconProperty = BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(NullableDatePicker), true);
        public static readonly BindableProperty DateHorizontalOptionsProperty = BindableProperty.Create(nameof(DateHorizontalOptions), typeof(LayoutOptions), typeof(NullableDatePicker), LayoutOptions.Start);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(NullableDatePicker), null);

        /// <summary>
        /// Settable, unlike VisualElement.IsFocused: setting it true gives the picker the focus.
        /// </summary>
        public static new readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(NullableDatePicker), false, propertyChanged: (b, o, n) =>
        {
            if ((bool)n)
                ((NullableDatePicker)b).Focus();
        });

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public LayoutOptions DateHorizontalOptions
        {
            get => (LayoutOptions)GetValue(DateHorizontalOptionsProperty);
            set => SetValue(DateHorizontalOptionsProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public new bool IsFocused
        {
            get => (bool)GetValue(IsFocusedProperty);
            set => SetValue(IsFocusedProperty, value);
        }

        /// <summary>Raised on every pick, also of the date the picker already shows (which raises no DatePicker.DateSelected).</summary>
        public new event EventHandler<DateChangedEventArgs> DateSelected;

        public NullableDatePicker()
        {
            base.DateSelected += (s, e) => Pick(e.OldDate, e.NewDate);
            // The picker's dialog closes with the focus; with no date yet, the date it showed is the one picked.
            Unfocused += (s, e) => { if (NullableDate == null) Pick(Date, Date); };
        }

        private void Pick(DateTime oldDate, DateTime newDate)
        {
            NullableDate = newDate;
            DateSelected?.Invoke(this, new DateChangedEventArgs(oldDate, newDate));
        }
    }
}
