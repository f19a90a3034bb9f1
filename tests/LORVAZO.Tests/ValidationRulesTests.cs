using Shared.Core.Behaviors;
using Shared.Core.Controls;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace LORVAZO.Tests
{
    public class ValidationRulesTests
    {
        [Fact]
        public void IssuedItemIsRefusedWithoutAnAmountUntilOneIsEntered()
        {
            var viewModel = new PosPayIssuedItemAddEditViewModel(null, null, null) { IssuedItem = new PosPayIssuedItem() };
            viewModel.ToggleIssuedItemTypeCommand.Execute(PosPayIssuedItemTypeEnum.Issued);

            // The amount field as PosPayIssuedItemAddEditView wires it.
            var amountEntry = new MoneyEntry();
            var behavior = new MoneyEntryValidationBehavior();
            amountEntry.Behaviors.Add(behavior);
            behavior.SetBinding(BaseValidationBehavior.ModelProperty, nameof(viewModel.AmountValidator));
            amountEntry.BindingContext = viewModel;

            Assert.False(viewModel.FormGroup.Validate());
            Assert.False(behavior.Valid);
            Assert.Equal("This field is required", viewModel.AmountValidator.ErrorMessage);
            Assert.True(viewModel.FormGroup.Pristine);

            amountEntry.Text = "125.40";

            Assert.True(viewModel.FormGroup.Validate());
            Assert.False(viewModel.FormGroup.Pristine);
        }
    }
}
