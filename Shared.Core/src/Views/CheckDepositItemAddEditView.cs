/*
 * Builds the rows of a deposit item form at runtime, one row per custom field. SetCommands creates
 * a command that, given a CustomField, stacks a label over an input control chosen by the field's
 * input type, adds a matching validation behavior and binds the control two-way to the field's
 * Value. SetBindings passes that command to the view model through a binding, so the view model
 * can call it for each field it wants shown.
 */
using System.Windows.Input;
using Shared.Core.Behaviors;
using Shared.Core.Client.Requests;
using Shared.Core.Controls;
using Shared.Core.Helpers;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;
using Shared.Core.Services.Http;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
	public partial class CheckDepositItemAddEditView : BaseContentView<CheckDepositItemAddEditViewModel>
	{
		#region BindableProperties
		ICommand _addCustomFieldCommand;
		/// <summary>
		/// The setter raises a property change so the binding made in SetBindings passes a replaced
		/// command on to the view model.
		/// </summary>
		public ICommand AddCustomFieldCommand
		{
			get => _addCustomFieldCommand;
			set
			{
				_addCustomFieldCommand = value;
				OnPropertyChanged(nameof(AddCustomFieldCommand));
			}
		}
		#endregion

		public CheckDepositItemAddEditView() : base(false)
		{
			Title = "Deposit Item Detail";
			InitializeComponent();
		}

		protected override void SetCommands()
		{
			base.SetCommands();

			AddCustomFieldCommand = new Command<CustomField>(item =>
			{
				// Container
				var itemContainer = new Grid()
				{
					RowSpacing = 2,
					RowDefinitions = {
						new RowDefinition() { Height = GridLength.Auto },
						new RowDefinition() { Height = GridLength.Auto }
					}
				};

				// Label
				var itemLabel = new Label()
				{
					Text = !string.IsNullOrEmpty(item.Label) ? item.Label : TextResources.Null_Coalesce_Default,
					Style = (Style)Application.Current.Resources["FormFieldPrimaryLabel"]
				};

				// Entry
				View itemEntry = new Entry()
				{
					Placeholder = "enter value",
					Style = (Style)Application.Current.Resources["FormFieldPrimaryEntry"],
					IsEnabled = item.Validation.Editable
				};

				// Create Binding
				var bindingProperty = Entry.TextProperty;

				// Validation Behaviors
				Behavior validationBehavior = new EntryValidationBehavior();

				// InputType holds a single value, so at most one of the Currency and Dropdown
				// branches replaces the default Entry. Each branch also swaps the bound property
				// and the behavior so that all three stay consistent.
				if (item.InputType == FieldInputOption.Currency)
				{
					itemEntry = new MoneyEntry()
					{
						Placeholder = "enter amount",
						IsEnabled = item.Validation.Editable
					};

					// Create Binding
					bindingProperty = MoneyEntry.AmountProperty;

					// Validation Behaviors
					validationBehavior = new MoneyEntryValidationBehavior();
				}

				if (item.InputType == FieldInputOption.Dropdown)
				{
					itemEntry = new Picker()
					{
						IsEnabled = item.Validation.Editable
					};

					// Create Binding
					bindingProperty = Picker.SelectedItemProperty;

					// Validation Behaviors
					validationBehavior = new PickerValidationBehavior();
				}

				//if editable is false then add validation behavior with readonly flag
				if (!item.Validation.Editable)
				{
					validationBehavior.SetValue(BaseValidationBehavior.ReadOnlyProperty, true);

					// Only a plain Entry gets prefilled text here; read-only money entries and
					// pickers show only what the Value binding supplies.
					if (itemEntry is Entry entry)
					{
						entry.Text = !string.IsNullOrEmpty(item.Value) ? item.Value : TextResources.Null_Coalesce_Default;
					}		
				}

				//add validation behavior
				itemEntry.Behaviors.Add(validationBehavior);

				//set valid property
				validationBehavior.SetValue(BaseValidationBehavior.ValidProperty, item.Valid);

				// set validation on model
				item.Validation.ValidateOnInit = Mode == ActionMode.Edit ? true : false;

				// The behavior gets the validation model only after ValidateOnInit is set, which
				// is true only in Edit mode, so new items are not validated when the form first
				// opens.
				validationBehavior.SetValue(BaseValidationBehavior.ModelProperty, item.Validation);

				// Bind Value
				var entryBinding = new Binding("Value", source: item, mode: BindingMode.TwoWay);
				itemEntry.SetBinding(bindingProperty, entryBinding);

				// Elements in Container
				itemContainer.Children.Add(itemLabel);
				itemContainer.Children.Add(itemEntry);

				//Add custom view to grid
				Grid.SetRow(itemLabel, 0);
				// Row 0 holds the label and row 1 the input, matching the two auto-height rows.
				Grid.SetRow(itemEntry, 1);

				//Add custom field to grid
				Form.Add(itemContainer);
			});

		}

		protected override void SetBindings()
		{
			base.SetBindings();

			// viewmodel bindings
			var addCustomFieldCommandBinding = new Binding(nameof(AddCustomFieldCommand), source: this);
			// The view is the binding source, so the view model's property follows
			// AddCustomFieldCommand.
			ViewModel.SetBinding(CheckDepositItemAddEditViewModel.AddCustomFieldCommandProperty, addCustomFieldCommandBinding);
		}


	}
}
