using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Shared.Core.Extensions;
using Xamarin.Forms;

namespace Shared.Core.Behaviors.Masks
{
    /// <summary>
    /// Treats typed digits as cents, shifting the decimal point two places from the right as the
    /// user types.
    /// </summary>
    public class MoneyEntryMaskBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Cleared on first attach so the first value is trimmed to two decimals before digits are
        /// treated as cents.
        /// </summary>
        private bool _init;

        private async void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;

            string amount = e.NewTextValue?.Replace(",", "");

            // A second dot typed at the end is dropped, leaving the earlier one.
            if (amount != null && amount.IndexOf('.') != amount.LastIndexOf('.') && amount.EndsWith(".", StringComparison.Ordinal))
            {
                amount = amount.TrimEnd('.');
            }

            if (amount == null || !amount.IsNumeric())
            {
                // Non-numeric input clears the field, and later input is treated as cents from
                // then on.
                entry.Text = null;
                _init = true;
                return;
            }

            if (!_init)
            {
                // On the first value, "12.345" becomes "12.34" so existing text keeps its amount
                // instead of shifting.
                var match = Regex.Match(amount, @"^(\d*(?:\.\d{0,2})?)");

                amount = match?.Groups[0]?.Value;

                _init = true;
            }

            amount = amount?.Replace(".", "");

            int amountLength = amount.Length;
            int insertIndex = 0;

            // When the string passed through is too short the insertIndex will become
            // negative.
            if (amountLength >= 2)
            {
                insertIndex = amountLength - 2;
            }

            // Example: digits "12345" become "123.45", then "123.45"; "5" becomes ".5" and is left
            // unformatted.
            amount = amount.Insert(insertIndex, ".");

            // We do not want to format a double if it has less than two decimals.
            if (amountLength > 2)
            {
                // Example: "123456" becomes "1234.56", formatted as "1,234.56"; the commas are
                // stripped on the next change.
                amount = string.Format(CultureInfo.InvariantCulture, "{0:#,0.00}", Convert.ToDecimal(amount, CultureInfo.InvariantCulture));
            }

            // Setting the same text would refire TextChanged, so the equal case returns.
            if (amount == entry.Text)
            {
                return;
            }

            // There's an apparent race condition between the Text of the Entry and the
            // constraints placed on it. Delay a bit on the Android platform to give
            // things a chance to catch up.
            if (Device.RuntimePlatform == "Android")
            {
                await Task.Delay(250);
            }

            entry.Text = amount;
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);

            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

            bindable.TextChanged -= OnTextChanged;
        }
    }
}
