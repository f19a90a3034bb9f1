/*
 * Builds a carousel detail page for PosPay issued items. Each carousel page is either a batch
 * summary or a single issued check, and a data template selector picks which. The constructor
 * builds the carousel, the converter resources and both item templates in code, then hands the
 * carousel and the selector to the base carousel view and resets the view model to the Issued tab.
 * Each template's loader builds its page when the template is loaded. Summary labels bind to the
 * carousel item the page shows, while tab counts, totals and action buttons bind to the view
 * model.
 */
using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Controls;
using Shared.Core.Converters;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    public partial class PosPayIssuedItemsDetailView : BaseDetailCarouselView<PosPayIssuedItemsDetailViewModel>
    {
        /// <summary>
        /// Refers to this view itself; InitializeComponent sets it at the same time as it registers
        /// the name in the view's name scope.
        /// </summary>
        private BaseDetailCarouselView<PosPayIssuedItemsDetailViewModel> vwPosPayIssuedItemsDetailView;
        /// <summary>
        /// Also becomes the view's ContentView content; InitializeComponent is the only place that
        /// assigns it.
        /// </summary>
        private CarouselViewControl CarouselView;

        /// <summary>
        /// Runs before the carousel is used: InitializeComponent creates CarouselView and fills
        /// Resources, so SetCarouselView and the "IssuedItemsDataTemplateSelector" lookup depend on
        /// it.
        /// </summary>
        public PosPayIssuedItemsDetailView()
        {
            Title = "Issued Item Detail";
            InitializeComponent();
            SetCarouselView(CarouselView);
            // The key is added by InitializeComponent, so renaming it there makes this indexer
            // throw; a value that is not a DataTemplateSelector makes the cast throw.
            SetDataTemplate((DataTemplateSelector)Resources["IssuedItemsDataTemplateSelector"]);

            // Runs after InitializeComponent so the XAML-declared elements already exist.
            BackToTab();
        }

        /// <summary>
        /// Shows the issued side of a batch, the first of its two tabs.
        /// </summary>
        private void BackToTab()
        {
            // Because this runs in the constructor, each new view opens on the Issued tab whatever
            // the view model held before.
            ViewModel.SelectedItemType = PosPayIssuedItemTypeEnum.Issued;
        }

        /// <summary>
        /// Both item templates must be registered before the selector that references them.
        /// </summary>
        private void InitializeComponent()
        {
            var carousel = new CarouselViewControl();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwPosPayIssuedItemsDetailView", this);
            if (StyleId == null)
            {
                StyleId = "vwPosPayIssuedItemsDetailView";
            }
            nameScope.RegisterName("CarouselView", carousel);
            if (carousel.StyleId == null)
            {
                carousel.StyleId = "CarouselView";
            }
            vwPosPayIssuedItemsDetailView = this;
            CarouselView = carousel;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("PosPayIssuedItemSummaryStatusIconConverter", new PosPayIssuedItemSummaryStatusIconConverter());
            resources.Add("PosPayIssuedItemStatusIconConverter", new PosPayIssuedItemStatusIconConverter());
            resources.Add("PosPayIssuedItemProcessedStatusIconConverter", new PosPayIssuedItemProcessedStatusIconConverter());
            resources.Add("NullCoalesceConverter", new NullCoalesceConverter());
            resources.Add("ValueEqualityConverter", new ValueEqualityConverter());
            resources.Add("ValueInequalityConverter", new ValueInequalityConverter());
            resources.Add("HasValueConverter", new HasValueConverter());
            resources.Add("FirstOrDefaultConverter", new FirstOrDefaultConverter());
            resources.Add("Inverter", ((IMarkupExtension)new InverseBooleanConverter()).ProvideValue(null));
            resources.Add("HasEnumFlagConverter", new HasEnumFlagConverter());
            resources.Add("HasEnumFlagInverseConverter", new HasEnumFlagInverseConverter());
            resources.Add("TruthyAndConditionConverter", new TruthyAndConditionConverter());

            var batchIssuedItemTemplate = new DataTemplate();
            var batchIssuedItemLoader = new BatchIssuedItemTemplateLoader
            {
                parentValues = new object[] { batchIssuedItemTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)batchIssuedItemTemplate).LoadTemplate = batchIssuedItemLoader.LoadDataTemplate;
            resources.Add("BatchIssuedItemTemplate", batchIssuedItemTemplate);

            var issuedItemTemplate = new DataTemplate();
            var issuedItemLoader = new IssuedItemTemplateLoader
            {
                parentValues = new object[] { issuedItemTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)issuedItemTemplate).LoadTemplate = issuedItemLoader.LoadDataTemplate;
            resources.Add("IssuedItemTemplate", issuedItemTemplate);

            var issuedItemsDataTemplateSelector = new IssuedItemsDataTemplateSelector();
            issuedItemsDataTemplateSelector.IssuedItemTemplate = issuedItemTemplate;
            issuedItemsDataTemplateSelector.BatchIssuedItemTemplate = batchIssuedItemTemplate;
            resources.Add("IssuedItemsDataTemplateSelector", issuedItemsDataTemplateSelector);

            Resources = resources;
            SetValue(ContentView.ContentProperty, carousel);
        }

        /// <summary>
        /// Each row binds to one per-account entry of BatchSummaryItemsSource. The factory runs
        /// once per created cell, so every row gets its own grid and labels.
        /// </summary>
        private DataTemplate CreateTotalsCellTemplate()
        {
            return new DataTemplate(() =>
            {
                // Fixed widths keep count and amount aligned across rows; the account name takes
                // the remaining width.
                var grid = new Grid
                {
                    BackgroundColor = Color.Transparent,
                    ColumnSpacing = 4,
                    Padding = new Thickness(10, 5, 10, 5),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(40) },
                        new ColumnDefinition { Width = new GridLength(110) }
                    }
                };

                // Column 0 is the star column, so the account name gets whatever width the fixed
                // 40 and 110 leave after spacing and padding.
                var accountLabel = CreateTotalsLabel(0, new Binding("Account.FullName"));
                grid.Children.Add(accountLabel);

                // Group separators and no decimals: a count of 1234 shows as "1,234", and 0 shows
                // as "0" because the last placeholder is a zero.
                var countLabel = CreateTotalsLabel(1, new Binding("TotalCount", stringFormat: "{0:#,##0}"));
                countLabel.HorizontalTextAlignment = TextAlignment.End;
                grid.Children.Add(countLabel);

                // Always prints a dollar sign and two decimals, e.g. 1234.5 shows as "$1,234.50".
                var amountLabel = CreateTotalsLabel(2, new Binding("TotalAmount", stringFormat: "${0:#,##0.00}"));
                amountLabel.HorizontalTextAlignment = TextAlignment.End;
                grid.Children.Add(amountLabel);

                // Disabled so the totals row cannot be selected or tapped; the fixed height of 32
                // fits the 5-point top and bottom padding.
                return new ViewCell
                {
                    IsEnabled = false,
                    Height = 32,
                    View = grid
                };
            });
        }

        /// <summary>
        /// Builds one totals cell label. The NeutralColor set directly takes precedence over any
        /// text color the ListRowPrimaryDetail style sets. Either cast throws if its resource has
        /// the wrong type.
        /// </summary>
        private Label CreateTotalsLabel(int column, Binding textBinding)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            label.Style = (Style)FindResource("ListRowPrimaryDetail");
            label.TextColor = (Color)FindResource("NeutralColor");
            label.VerticalTextAlignment = TextAlignment.Center;
            label.SetBinding(Label.TextProperty, textBinding);
            return label;
        }

        /// <summary>
        /// Looks in this view's own resources first, then falls back to the application's. The
        /// fallback indexer throws if the key is in neither, so both style keys must exist in one
        /// of the two dictionaries.
        /// </summary>
        private object FindResource(string key)
        {
            // InitializeComponent puts only converters, templates and the selector here, so the
            // style and color keys used by CreateTotalsLabel resolve from the application
            // dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        /// <summary>
        /// A button running the named view model command on the loaded item or batch
        /// (SelectedItemContext).
        /// </summary>
        private Button CreateActionButton(string text, string commandName, string styleKey)
        {
            // Spaces are stripped for the AutomationId, so "View Items" becomes "ViewItemsButton".
            var button = new Button { Text = text, AutomationId = text.Replace(" ", "") + "Button" };
            // Unlike FindResource, a missing style key leaves the button unstyled instead of
            // throwing, and a value that is not a Style also gives null.
            button.Style = Application.Current.Resources.TryGetValue(styleKey, out var style) ? style as Style : null;
            // The command is resolved by name on the view model, so a name the view model lacks
            // leaves Command unset without an error.
            button.SetBinding(Button.CommandProperty, new Binding(commandName, source: ViewModel));
            button.SetBinding(Button.CommandParameterProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.SelectedItemContext), source: ViewModel));
            return button;
        }

        /// <summary>
        /// With no source, the binding resolves against the label's inherited binding context,
        /// which is the item the page shows. Passing the view model as source reads view-model
        /// state instead.
        /// </summary>
        private Label CreateDetailLabel(string path, string stringFormat = null, object source = null)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat, source: source));
            return label;
        }

        /// <summary>
        /// The batch page: the batch summary, its Issued and Void tabs, the per-account totals of
        /// the chosen side (one CreateTotalsCellTemplate row each), and the batch actions.
        /// </summary>
        private sealed partial class BatchIssuedItemTemplateLoader
        {
            internal object[] parentValues;
            /// <summary>
            /// The owning view; supplies the view model and the shared label, button and
            /// totals-template builders.
            /// </summary>
            internal PosPayIssuedItemsDetailView root;

            internal object LoadDataTemplate()
            {
                // Read once when the template loads. Every binding below that names it as source
                // keeps that object even if the view's ViewModel is later replaced.
                var viewModel = root.ViewModel;

                var issuedTab = new Button { AutomationId = "IssuedTab" };
                // Shows the count in the tab text; for example, an IssuedItemCount of 3 reads
                // "Issued (3)".
                issuedTab.SetBinding(Button.TextProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.IssuedItemCount), stringFormat: "Issued ({0})", source: viewModel));
                issuedTab.SetBinding(Button.CommandProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.ToggleIssuedItemTypeCommand), source: viewModel));
                // Both tabs run the same command and differ only by this parameter, which tells
                // the view model which side to show.
                issuedTab.CommandParameter = PosPayIssuedItemTypeEnum.Issued;
                var voidTab = new Button { AutomationId = "VoidTab" };
                voidTab.SetBinding(Button.TextProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.VoidedItemCount), stringFormat: "Void ({0})", source: viewModel));
                voidTab.SetBinding(Button.CommandProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.ToggleIssuedItemTypeCommand), source: viewModel));
                voidTab.CommandParameter = PosPayIssuedItemTypeEnum.Void;

                // CreateTotalsCellTemplate returns a new template on each call, so every loaded
                // batch page has its own.
                var totals = new ListView { ItemTemplate = root.CreateTotalsCellTemplate(), AutomationId = "BatchTotalsList" };
                totals.SetBinding(ListView.ItemsSourceProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.BatchSummaryItemsSource), source: viewModel));
                // The list's height is taken from the view model's BatchSummaryTableHeight, not
                // measured from its rows, while it sits inside the outer ScrollView.
                totals.SetBinding(HeightRequestProperty, new Binding(nameof(PosPayIssuedItemsDetailViewModel.BatchSummaryTableHeight), source: viewModel));

                // Labels without a source read the batch summary item. Those given viewModel read
                // the batch count and the count and total of the tab currently chosen.
                return new ScrollView
                {
                    Content = new StackLayout
                    {
                        Padding = new Thickness(10, 0, 10, 0),
                        Children =
                        {
                            root.CreateDetailLabel(nameof(PosPayIssuedItemSummary.BatchFileName)),
                            root.CreateDetailLabel(nameof(PosPayIssuedItemSummary.BatchTotal), "${0:#,##0.00}"),
                            root.CreateDetailLabel("SummaryStatus.Label"),
                            root.CreateDetailLabel(nameof(PosPayIssuedItemsDetailViewModel.ItemBatchCount), "{0:#,##0} items", viewModel),
                            new StackLayout { Orientation = StackOrientation.Horizontal, Children = { issuedTab, voidTab } },
                            totals,
                            root.CreateDetailLabel(nameof(PosPayIssuedItemsDetailViewModel.SelectedItemCount), "{0:#,##0} items", viewModel),
                            root.CreateDetailLabel(nameof(PosPayIssuedItemsDetailViewModel.SelectedItemTotal), "${0:#,##0.00}", viewModel),
                            root.CreateActionButton("View Items", nameof(PosPayIssuedItemsDetailViewModel.ViewBatchListCommand), "DefaultButton"),
                            root.CreateActionButton("Approve", nameof(PosPayIssuedItemsDetailViewModel.ApproveBatchCommand), "AcceptButton"),
                            root.CreateActionButton("Confirm", nameof(PosPayIssuedItemsDetailViewModel.ConfirmBatchCommand), "AcceptButton"),
                            root.CreateActionButton("Cancel", nameof(PosPayIssuedItemsDetailViewModel.CancelBatchCommand), "RejectButton")
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The page of one issued or voided check: its summary, the payees of the loaded item, and
        /// the item actions.
        /// </summary>
        private sealed class IssuedItemTemplateLoader
        {
            internal object[] parentValues;
            /// <summary>
            /// The owning view, used for its view model and the shared label and button builders.
            /// </summary>
            internal PosPayIssuedItemsDetailView root;

            internal object LoadDataTemplate()
            {
                // Captured at load time, like the batch loader's; only the payee labels and the
                // action buttons use the view model.
                var viewModel = root.ViewModel;

                // CheckNumber gets a "#" prefix, so 1042 shows as "#1042". ItemDate shows the
                // month and day without leading zeros and a two-digit year. The payees come from
                // SelectedItemContext on the view model rather than from the item.
                return new ScrollView
                {
                    Content = new StackLayout
                    {
                        Padding = new Thickness(10, 0, 10, 0),
                        Children =
                        {
                            root.CreateDetailLabel(nameof(PosPayIssuedItemSummary.CheckNumber), "#{0}"),
                            root.CreateDetailLabel(nameof(PosPayIssuedItemSummary.Amount), "${0:#,##0.00}"),
                            root.CreateDetailLabel("Account.FullName"),
                            root.CreateDetailLabel("ItemType.Label"),
                            root.CreateDetailLabel(nameof(PosPayIssuedItemSummary.ItemDate), "{0:M/d/yy}"),
                            root.CreateDetailLabel("SummaryStatus.Label"),
                            root.CreateDetailLabel("SelectedItemContext.Payee1", source: viewModel),
                            root.CreateDetailLabel("SelectedItemContext.Payee2", source: viewModel),
                            root.CreateActionButton("Edit", nameof(PosPayIssuedItemsDetailViewModel.EditIssuedItemCommand), "DefaultButton"),
                            root.CreateActionButton("Approve", nameof(PosPayIssuedItemsDetailViewModel.ApproveIssuedItemCommand), "AcceptButton"),
                            root.CreateActionButton("Cancel", nameof(PosPayIssuedItemsDetailViewModel.CancelIssuedItemCommand), "RejectButton"),
                            root.CreateActionButton("Remove", nameof(PosPayIssuedItemsDetailViewModel.RemoveIssuedItemCommand), "RejectButton"),
                            root.CreateActionButton("Delete", nameof(PosPayIssuedItemsDetailViewModel.DeleteIssuedItemCommand), "RejectButton")
                        }
                    }
                };
            }
        }
    }
}
