/*
 * Builds a carousel detail page for check deposits entirely in code. InitializeComponent creates
 * the carousel and registers its names. It also fills the view's resource dictionary with
 * converters and a "VerticalTemplate" whose loader builds one page per deposit. That page shows
 * the deposit's summary, a list of custom fields drawn by CreateDetailRowTemplate, a list of items
 * whose rows come from CreateDefaultDataTemplate, and action buttons bound to the view model's
 * commands. Styles are looked up in the view's resources first and then in the application's,
 * through FindStaticResource or directly by key.
 */
using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Converters;
using Shared.Core.Models;
using Shared.Core.Themes.Font;
using Shared.Core.ViewModels;
using Shared.Core.Resources.DataTemplates;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckDepositItemsDetailView : BaseDetailCarouselView<CheckDepositItemsDetailViewModel>
    {
        /// <summary>
        /// Null until InitializeComponent creates it.
        /// </summary>
        private CarouselViewControl CarouselView;

        public CheckDepositItemsDetailView()
        {
            this.Title = "Deposit Detail";

            InitializeComponent();

            // Must come after InitializeComponent, because the CarouselView field is only assigned
            // there and would otherwise be passed as null.
            SetCarouselView(CarouselView);
        }

        /// <summary>
        /// An existing name scope is reused, and a StyleId is set only when none is present. The
        /// vertical template gets no content up front: its LoadTemplate delegate runs the loader
        /// each time the template is instantiated.
        /// </summary>
        private void InitializeComponent()
        {
            CarouselView = new CarouselViewControl();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwCheckDepositItemsDetailView", this);
            if (StyleId == null)
            {
                StyleId = "vwCheckDepositItemsDetailView";
            }
            nameScope.RegisterName("CarouselView", CarouselView);
            if (CarouselView.StyleId == null)
            {
                CarouselView.StyleId = "CarouselView";
            }

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("NullCoalesceConverter", new NullCoalesceConverter());
            resources.Add("ListIndexConverter", new ListIndexConverter());
            resources.Add("HasValueConverter", new HasValueConverter());
            resources.Add("TruthyAndConditionConverter", new TruthyAndConditionConverter());
            resources.Add("TruthyOrConditionConverter", new TruthyOrConditionConverter());
            resources.Add("FirstOrDefaultConverter", new FirstOrDefaultConverter());
            resources.Add("ConcatConverter", ((IMarkupExtension)new ConcatConverter()).ProvideValue(null));
            resources.Add("CheckDepositStatusIconConverter", new CheckDepositStatusIconConverter());
            resources.Add("Inverter", ((IMarkupExtension)new InverseBooleanConverter()).ProvideValue(null));
            resources.Add("HasEnumFlagConverter", new HasEnumFlagConverter());
            resources.Add("HasEnumFlagInverseConverter", new HasEnumFlagInverseConverter());
            resources.Add("ValueEqualityConverter", new ValueEqualityConverter());
            resources.Add("BooleanToColorConverter", new BooleanToColorConverter());

            var verticalTemplate = new DataTemplate();
            var verticalTemplateLoader = new VerticalTemplateLoader
            {
                parentValues = new object[] { verticalTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)verticalTemplate).LoadTemplate = verticalTemplateLoader.LoadDataTemplate;
            resources.Add("VerticalTemplate", verticalTemplate);

            Padding = new Thickness(0, 20, 0, 15);
            Resources = resources;
            Content = CarouselView;
        }

        /// <summary>
        /// Builds a two-column row for a custom field. The caption takes the width it needs, and
        /// the value fills the rest, truncated at the tail. Each item supplies Label and Value.
        /// </summary>
        private DataTemplate CreateDetailRowTemplate()
        {
            // The factory runs once per item, so every row gets its own grid and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var captionLabel = new Label();
                Grid.SetColumn(captionLabel, 0);
                // FindStaticResource returns null for an unknown key, so a missing style leaves
                // the label unstyled instead of throwing.
                captionLabel.Style = (Style)FindStaticResource("TableRowPrimaryLabel");
                captionLabel.SetBinding(Label.TextProperty, "Label");
                grid.Children.Add(captionLabel);

                var valueLabel = new Label();
                Grid.SetColumn(valueLabel, 1);
                valueLabel.LineBreakMode = LineBreakMode.TailTruncation;
                valueLabel.Style = (Style)FindStaticResource("TableRowPrimaryDetail");
                valueLabel.SetBinding(Label.TextProperty, new Binding("Value", converter: (IValueConverter)FindStaticResource("NullCoalesceConverter")));
                grid.Children.Add(valueLabel);

                return grid;
            });
        }

        /// <summary>
        /// The view's own resources win over application resources with the same key. Null means
        /// neither dictionary has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Returns a Grid rather than a DataTemplate, and each call builds a new one. It has four
        /// columns: item type (star), an empty auto column, the amount (auto), and a 40-unit icon
        /// column. The two icon views share column 3, and the Valid trigger decides which one
        /// shows.
        /// </summary>
        protected override object CreateDefaultDataTemplate()
        {
            return new Grid()
            {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0,
                ColumnSpacing = 5,
                Padding = new Thickness(10.0),
                HeightRequest = 50,

                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },

                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                    new ColumnDefinition { Width = new GridLength(40, GridUnitType.Absolute) }
                },

                Children =
                {
                    {
                        new Label
                        {
                            // These resource lookups throw if the key is absent from the
                            // application resources, so every style and color named here must be
                            // registered before any row is built. NullCoalesceConverter is this
                            // view's own resource.
                            Style = (Style)Application.Current.Resources["ListRowPrimaryLabel"],
                            LineBreakMode = LineBreakMode.TailTruncation,
                            VerticalTextAlignment = TextAlignment.Center,
                        }.Bind(Label.TextProperty, nameof(CheckDepositItem.ItemType), converter: Resources["NullCoalesceConverter"] as Xamarin.Forms.IValueConverter),
                        0, 0
                    },

                    {
                        new Label
                        {
                            // The format prefixes a dollar sign and uses group separators with two
                            // decimals. For example, 1234.5 becomes "$1,234.50" under a culture
                            // that groups with commas.
                            Style = (Style)Application.Current.Resources["ListRowPrimaryDetail"],
                            HorizontalTextAlignment = TextAlignment.End,
                            VerticalTextAlignment = TextAlignment.Center
                        }.Bind(Label.TextProperty, nameof(CheckDepositItem.ValidatedAmount), stringFormat: "${0:#,##0.00}"),
                        2, 0
                    },

                    {
                        new ContentView
                        {
                            // The alert icon is shown by default, so any item whose Valid does not
                            // match the trigger keeps the alert.
                            IsVisible = true,
                            BackgroundColor = Color.Transparent,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Content = new Label
                            {
                                Style = (Style)Application.Current.Resources["IconFontLabel"],
                                VerticalOptions = LayoutOptions.Center,
                                HorizontalTextAlignment = TextAlignment.End,
                                VerticalTextAlignment = TextAlignment.Center,
                                TextColor = (Color) Application.Current.Resources["UrgentColor"],
                                Text = IconFont.CircleAlert
                            },
                            Triggers =
                            {
                                new DataTrigger(typeof(ContentView))
                                {
                                    // The path is resolved against the row's binding context,
                                    // which is the deposit item.
                                    Binding = new Binding(path: "Valid"),
                                    Value = "True",

                                    Setters =
                                    {
                                        new Setter {Property = ContentView.IsVisibleProperty, Value = false }
                                    }
                                }
                            }
                        },
                        3, 0
                    },

                    {
                        new ContentView
                        {
                            // The check icon starts hidden, mirroring the alert icon. Exactly one
                            // of the two is visible at a time.
                            IsVisible = false,
                            BackgroundColor = Color.Transparent,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Content = new Label
                            {
                                Style = (Style)Application.Current.Resources["IconFontLabel"],
                                VerticalOptions = LayoutOptions.Center,
                                HorizontalTextAlignment = TextAlignment.End,
                                VerticalTextAlignment = TextAlignment.Center,
                                TextColor = (Color) Application.Current.Resources["SuccessColor"],
                                Text = IconFont.CheckFilled
                            },
                            Triggers =
                            {
                                new DataTrigger(typeof(ContentView))
                                {
                                    // When this trigger fires, the alert trigger fires too, so the
                                    // two icons swap together.
                                    Binding = new Binding(path: "Valid"),
                                    Value = "True",

                                    Setters =
                                    {
                                        new Setter {Property = ContentView.IsVisibleProperty, Value = true }
                                    }
                                }
                            }
                        },
                        3, 0
                    }
                }
            };
        }

        private sealed partial class VerticalTemplateLoader
        {
            internal object[] parentValues;
            /// <summary>
            /// Supplies the view model, the resource lookup and both row factories. It must be set
            /// before the template is first loaded.
            /// </summary>
            internal CheckDepositItemsDetailView root;

            /// <summary>
            /// One deposit of the carousel: its summary, custom fields and items (each row built by
            /// CreateDefaultDataTemplate; a tapped row opens the item), and the deposit actions,
            /// which run the view model's commands with the deposit.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The view model is read once per page load. The tap handler keeps using that
                // instance.
                var viewModel = root.ViewModel;

                var numberLabel = new Label { FontAttributes = FontAttributes.Bold };
                // A Number of 42 shows as "Deposit #42".
                numberLabel.SetBinding(Label.TextProperty, new Binding(nameof(CheckDeposit.Number), stringFormat: "Deposit #{0}"));
                var locationLabel = new Label();
                // If Location is null, the label gets no text.
                locationLabel.SetBinding(Label.TextProperty, new Binding("Location.Label"));
                var accountLabel = new Label();
                accountLabel.SetBinding(Label.TextProperty, new Binding("Account.FullName"));
                var statusLabel = new Label();
                statusLabel.SetBinding(Label.TextProperty, new Binding("Status.DetailName"));
                var totalLabel = new Label();
                totalLabel.SetBinding(Label.TextProperty, new Binding(nameof(CheckDeposit.TotalAmount), stringFormat: "${0:#,##0.00}"));
                var countLabel = new Label();
                countLabel.SetBinding(Label.TextProperty, new Binding(nameof(CheckDeposit.TotalItemsText)));

                var customFields = new StackLayout { Spacing = 2 };
                // BindableLayout creates one detail row per element of CustomFields.
                BindableLayout.SetItemTemplate(customFields, root.CreateDetailRowTemplate());
                customFields.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(CheckDeposit.CustomFields)));

                var itemsList = new ListView
                {
                    AutomationId = "DepositItemsList",
                    ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)root.CreateDefaultDataTemplate() })
                };
                // The path goes two levels deep: the deposit's Items property holds an object
                // whose own Items is the row collection.
                itemsList.SetBinding(ListView.ItemsSourceProperty, new Binding("Items.Items"));
                itemsList.ItemTapped += (sender, e) =>
                {
                    // A tap does nothing when the command is absent or CanExecute refuses the
                    // tapped item.
                    if (viewModel.EditCheckDepositItemCommand != null && viewModel.EditCheckDepositItemCommand.CanExecute(e.Item))
                        viewModel.EditCheckDepositItemCommand.Execute(e.Item);
                };

                // The six buttons stack in a fixed order. The style key only sets their look,
                // while each button's enabled state follows its command's CanExecute for the
                // deposit.
                var actions = new StackLayout { Spacing = 5 };
                actions.Children.Add(ActionButton("Add Item", nameof(CheckDepositItemsDetailViewModel.AddCheckDepositItemCommand), "AcceptButton"));
                actions.Children.Add(ActionButton("Complete", nameof(CheckDepositItemsDetailViewModel.CompleteCheckDepositCommand), "AcceptButton"));
                actions.Children.Add(ActionButton("Approve", nameof(CheckDepositItemsDetailViewModel.ApproveCheckDepositCommand), "AcceptButton"));
                actions.Children.Add(ActionButton("Edit", nameof(CheckDepositItemsDetailViewModel.EditCheckDepositCommand), "DefaultButton"));
                actions.Children.Add(ActionButton("Reject", nameof(CheckDepositItemsDetailViewModel.RejectCheckDepositCommand), "RejectButton"));
                actions.Children.Add(ActionButton("Delete", nameof(CheckDepositItemsDetailViewModel.DeleteCheckDepositCommand), "RejectButton"));

                var grid = new Grid
                {
                    Padding = new Thickness(10, 0, 10, 0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                // The header takes row 0 at its natural height. The item list gets row 1, which
                // takes the remaining height, and the actions sit in row 2 below it.
                grid.Children.Add(new StackLayout
                {
                    Spacing = 2,
                    Children = { numberLabel, locationLabel, accountLabel, statusLabel, totalLabel, countLabel, customFields }
                }, 0, 0);
                grid.Children.Add(itemsList, 0, 1);
                grid.Children.Add(actions, 0, 2);
                return grid;
            }

            /// <summary>
            /// A button bound to a view model command, with the deposit shown as its parameter.
            /// </summary>
            Button ActionButton(string text, string commandName, string styleKey)
            {
                // Spaces are removed for the automation id, so "Add Item" gives "AddItemButton".
                var button = new Button { Text = text, AutomationId = text.Replace(" ", "") + "Button" };
                // Uses "as", so an unknown key leaves the button with no style.
                button.Style = root.FindStaticResource(styleKey) as Style;
                // The command comes from the view model named as the explicit source. The
                // parameter "." binds to the button's own binding context, which is the deposit
                // shown on this page.
                button.SetBinding(Button.CommandProperty, new Binding(commandName, source: root.ViewModel));
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                return button;
            }
        }
    }
}
