using System;
using System.Globalization;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class AmountChangedEventArgs : EventArgs
    {
        public decimal? NewAmount { get; set; }
    }

    /// <summary>
    /// An entry for money: Amount is parsed from the typed text (a leading "$" and thousands
    /// separators are allowed), and text that is no number gives a null Amount.
    /// </summary>
    public class MoneyEntry : Entry
    {
        public static readonly BindableProperty AmountProperty = BindableProperty.Create(nameof(Amount), typeof(decimal?), typeof(MoneyEntry), null, BindingMode.TwoWay, propertyChanged: OnAmountChanged);
        public static readonly BindableProperty ShowIconProperty = BindableProperty.Create(nameof(ShowIcon), typeof(bool), typeof(MoneyEntry), true);

        /// <summary>
        /// Settable, unlike VisualElement.IsFocused: setting it true gives the entry the focus.
        /// </summary>
        public static new readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(MoneyEntry), false, propertyChanged: (b, o, n) =>
        {
            if ((bool)n)
                ((MoneyEntry)b).Focus();
        });

        public event EventHandler<AmountChangedEventArgs> AmountChanged;

        public decimal? Amount
        {
            get => (decimal?)GetValue(AmountProperty);
            set => SetValue(AmountProperty, value);
        }

        public bool ShowIcon
        {
            get => (bool)GetValue(ShowIconProperty);
            set => SetValue(ShowIconProperty, value);
        }

        public new bool IsFocused
        {
            get => (bool)GetValue(IsFocusedProperty);
            set => SetValue(IsFocusedProperty, value);
        }

        bool _updatingText;

        public MoneyEntry()
        {
            Keyboard = Keyboard.Numeric;
            TextChanged += OnTextChanged;
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_updatingText)
                return;

            var text = e.NewTextValue?.Replace("$", "").Replace(",", "").Trim();
            decimal parsed;
            Amount = decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out parsed) ? parsed : (decimal?)null;
        }

        static void OnAmountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = (MoneyEntry)bindable;
            var amount = (decimal?)newValue;

            // An amount set from outside (a binding) is written back as text; one parsed from the
            // text leaves the user's typing as it is.
            var text = entry.Text?.Replace("$", "").Replace(",", "").Trim();
            decimal current;
            var textAmount = decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out current) ? current : (decimal?)null;
            if (textAmount != amount)
            {
                entry._updatingText = true;
                entry.Text = amount?.ToString("0.00", CultureInfo.InvariantCulture);
                entry._updatingText = false;
            }

            entry.AmountChanged?.Invoke(entry, new AmountChangedEventArgs { NewAmount = amount });
        }
    }
}
