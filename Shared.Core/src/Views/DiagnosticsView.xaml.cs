/*
 * Adds one labelled row to the diagnostics form per entry it receives, through a command the view
 * creates and hands to its view model. SetCommands builds the command, and SetBindings binds the
 * view's AddFieldCommand property onto the view model's AddFieldCommandProperty, so the view model
 * can run it for each entry.
 */
namespace Shared.Core.Views {
    using System.Windows.Input;
    using Shared.Core.Interfaces;
    using Shared.Core.ViewModels;
    using Xamarin.Forms;
    
    
    public partial class DiagnosticsView : BaseContentView<DiagnosticsViewModel> {
        
        private ICommand _addFieldCommand;
        
        public ICommand AddFieldCommand {
            get {
                return _addFieldCommand;
            }
            set {
                // Setting an equal command raises no change notification, but while the field is
                // null any value, even null, is stored and announced.
                if (_addFieldCommand == null || !_addFieldCommand.Equals(value)) {
                    _addFieldCommand = value;
                    // This notification is what lets the binding made in SetBindings carry a newly
                    // created command over to the view model.
                    OnPropertyChanged(nameof(AddFieldCommand));
                }
            }
        }
        
        public DiagnosticsView() : base(false) {
            InitializeComponent();
            Title = "Diagnostics";
        }
        
        protected override void SetCommands() {
            base.SetCommands();
            // Each run appends exactly one row, and item must be non-null because its Name and
            // Value are read directly.
            AddFieldCommand = new Command<IDiagnosticEntry>(item => {
                var row = new Grid {
                    RowSpacing = 5d,
                    ColumnDefinitions = new ColumnDefinitionCollection {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Star }
                    }
                };
                var nameLabel = new Label {
                    Text = item.Name,
                    Style = (Style)App.Current.Resources["FormFieldPrimaryLabel"]
                };
                var valueLabel = new Label {
                    Text = item.Value,
                    Style = (Style)App.Current.Resources["TableRowPrimaryDetail"],
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                row.Children.Add(nameLabel);
                row.Children.Add(valueLabel);
                // The name sits in the auto-sized column that fits its text, and the value fills
                // the remaining star column, with long text truncated at the tail.
                Grid.SetColumn(nameLabel, 0);
                Grid.SetColumn(valueLabel, 1);
                Form.Add(row, null);
            });
        }
        
        protected override void SetBindings() {
            base.SetBindings();
            // The binding reads this view's AddFieldCommand and writes it into the view model's
            // property, so later command changes follow along.
            var addFieldBinding = new Binding("AddFieldCommand", BindingMode.Default) { Source = this };
            ViewModel.SetBinding(DiagnosticsViewModel.AddFieldCommandProperty, addFieldBinding);
        }
    }
}
