/*
 * Checks the issued check-number rule through the same Entry and EntryValidationBehavior binding
 * the form uses. Each case sets the text, validates the view model's FormGroup, then compares the
 * behavior's Valid flag. A letter fails, thirteen digits fail and twelve digits pass.
 */
using Shared.Core.Behaviors;
using Shared.Core.Models;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace LORVAZO.Tests
{
    public class ValidationRulesTests
    {
        [Theory]
        [InlineData("12A45", false)]
        [InlineData("1234567890123", false)]
        [InlineData("123456789012", true)]
        public void IssuedCheckNumberIsDigitsOnlyAndAtMostTwelve(string checkNumber, bool valid)
        {
            var viewModel = new PosPayIssuedItemAddEditViewModel(null, null, null) { IssuedItem = new PosPayIssuedItem() };

            // The check number field as PosPayIssuedItemAddEditView wires it.
            var entry = new Entry();
            var behavior = new EntryValidationBehavior();
            entry.Behaviors.Add(behavior);
            // The behavior's model binds to the view model's CheckNumberValidator, as in the form.
            behavior.SetBinding(BaseValidationBehavior.ModelProperty, nameof(viewModel.CheckNumberValidator));
            entry.BindingContext = viewModel;

            entry.Text = checkNumber;
            viewModel.FormGroup.Validate();

            Assert.Equal(valid, behavior.Valid);
        }
    }
}
