/*
 * Lets the view model add extra input fields to this deposit page while it runs, and resets the
 * account choice when the location changes. The page exposes AddCustomFieldCommand and binds it
 * into the view model's AddCustomFieldCommandProperty. The view model can then call it with a
 * CustomField, and each call appends a labeled, validated Entry whose text is two-way bound to
 * that field's Value.
 */
using System.Windows.Input;
using Shared.Core.Behaviors;
using Shared.Core.Controls;
using Shared.Core.Models;
using Shared.Core.Resources;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public partial class CheckDepositAddEditView
    {
        private ICommand _addCustomFieldCommand;

        public ICommand AddCustomFieldCommand
        {
            get => _addCustomFieldCommand;
            set
            {
                _addCustomFieldCommand = value;

                // Raising the change lets the binding made in SetBindings, whose source is this
                // page, pass the new command on to the view model.
                OnPropertyChanged(nameof(AddCustomFieldCommand));
            }
        }

        public CheckDepositAddEditView() : base(false)
        {
            Title = "New Deposit";
            InitializeComponent();
            
            LocationsPicker.SelectedItemChanged += LocationsChanged;
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            // Each call adds one two-row grid, label above entry, to the end of Form, so running
            // it twice for the same item adds two fields.
            AddCustomFieldCommand = new Command<CustomField>((item) =>
            {
                var grid = new Grid { RowSpacing = 5 };

                grid.RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                };

                var label = new Label()
                {
                    Text = string.IsNullOrEmpty(item.Label) ? TextResources.Null_Coalesce_Default : item.Label,
                    Style = (Style)App.Current.Resources["FormFieldPrimaryLabel"]
                };

                var input = new Entry()
                {
                    Placeholder = "enter custom field",
                    Style = (Style)App.Current.Resources["FormFieldPrimaryEntry"]
                };

                var validation = new EntryValidationBehavior();
                input.Behaviors.Add(validation);
                validation.SetValue(BaseValidationBehavior.ModelProperty, item.Validation);
                // The binding's source is the item itself, so typed text is written back to
                // item.Value.
                input.SetBinding(Entry.TextProperty, new Binding("Value", BindingMode.TwoWay, null, null, null, item));

                grid.Children.Add(label);
                grid.Children.Add(input);

                Grid.SetRow(label, 0);
                Grid.SetRow(input, 1);

                Form.Add(grid);
            });
        }

        protected override void SetBindings()
        {
            base.SetBindings();

            ViewModel.SetBinding(CheckDepositAddEditViewModel.AddCustomFieldCommandProperty, new Binding(nameof(AddCustomFieldCommand)){ Source = this });
        }

        private void LocationsChanged(object sender, System.EventArgs e)
        {
            // Only acts when an account is selected: it clears that selection, then calls
            // SelectedItemChanged directly so anything listening sees the account reset.
            if(AccountsPicker.SelectedItem != null) {
                AccountsPicker.ClearValue(ListViewPicker.SelectedItemProperty);

                AccountsPicker.SelectedItemChanged(AccountsPicker, e);
            }
        }
    }
}
