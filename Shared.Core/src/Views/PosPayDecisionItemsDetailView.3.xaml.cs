/*
 * Builds, in code, the view for one decision item: a summary block with the check number, first
 * violation, amount, decision and payees, sitting above a check image next to the Pay and Return
 * actions. Per-item fields bind to the cell's own binding context. Payee visibility, the image
 * list and selection, both commands and the decision-window flag bind to CarouselView's
 * BindingContext instead. GetResource fetches styles, colors and converters by key, looking in
 * this view's Resources before the application's, so every key used here must resolve when the
 * view is built. The buttons and two notice frames share one grid cell, and their visibility
 * bindings decide which of them shows.
 */
using Shared.Core.Behaviors;
using Shared.Core.Controls;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PosPayDecisionItemsDetailView : BaseDetailCarouselView<PosPayDecisionItemsDetailViewModel>
    {
        public PosPayDecisionItemsDetailView()
        {
            // This must run before CreateDecisionItemView, so that any resources the XAML declares
            // are in Resources when GetResource searches it.
            InitializeComponent();
        }

        /// <summary>
        /// Looks up a keyed resource, with this view's dictionary taking priority over the
        /// application dictionary. The cast to T throws InvalidCastException if the stored value is
        /// of another type.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            // This fallback runs when the local dictionary is null or lacks the key.
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds a fresh element tree on each call. Nothing is shared between results except
        /// resource values, so each item gets its own bindings, behavior and triggers.
        /// </summary>
        private View CreateDecisionItemView()
        {
            // Fetched once and reused for most labels and both frame outlines in this tree.
            var neutralColor = GetResource<Color>("NeutralColor");

            var root = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(10, 0, 10, 0)
            };
            // Kept in a local so the CheckImageView binding further down can name this exact
            // instance as its source.
            var bindingProxyBehavior = new BindingProxyBehavior();
            root.Behaviors.Add(bindingProxyBehavior);
            // Row 0 sizes to the summary content, and row 1 takes all remaining height for the
            // image and actions.
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Item summary
            var summaryGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 10,
                Padding = new Thickness(10)
            };
            Grid.SetRow(summaryGrid, 0);
            // The columns split width 1:1:2. For example, 380 units left after padding become 95,
            // 95 and 190, which gives the payee column half the width.
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            summaryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var checkNumberLabel = new Label { TextColor = neutralColor };
            Grid.SetRow(checkNumberLabel, 0);
            Grid.SetColumn(checkNumberLabel, 0);
            // A CheckNumber of 1042 displays as "#1042".
            checkNumberLabel.SetBinding(Label.TextProperty, new Binding("CheckNumber", stringFormat: "#{0}"));
            summaryGrid.Children.Add(checkNumberLabel);

            var violationLabel = new Label
            {
                TextColor = neutralColor,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(violationLabel, 0);
            Grid.SetColumn(violationLabel, 1);
            // Only the first element of Violations is shown. Any further violations are not
            // displayed in this cell.
            violationLabel.SetBinding(Label.TextProperty, new Binding("Violations[0].Label"));
            summaryGrid.Children.Add(violationLabel);

            var issuedPayeeLabel = new Label { TextColor = neutralColor };
            Grid.SetRow(issuedPayeeLabel, 0);
            Grid.SetColumn(issuedPayeeLabel, 2);
            // The visibility is controlled by the carousel's InitialData and not by the item, so
            // every cell shows or hides this column alike.
            issuedPayeeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.InitialData.ShowIssuedPayee", source: CarouselView));
            // Both issued-payee fields are handed to the keyed multi-value converter, which
            // produces the single label text.
            issuedPayeeLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = GetResource<IMultiValueConverter>("NullCoalesceConverter"),
                Bindings =
                {
                    new Binding("IssuedPayee1"),
                    new Binding("IssuedPayee2")
                }
            });
            summaryGrid.Children.Add(issuedPayeeLabel);

            var amountLabel = new Label { TextColor = neutralColor };
            Grid.SetRow(amountLabel, 1);
            Grid.SetColumn(amountLabel, 0);
            // The custom numeric format groups thousands and keeps two decimals, so 1234.5 renders
            // as "$1,234.50".
            amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "${0:#,##0.00}"));
            summaryGrid.Children.Add(amountLabel);

            var decisionGrid = new Grid();
            Grid.SetRow(decisionGrid, 1);
            Grid.SetColumn(decisionGrid, 1);
            // The Auto column hugs the text width and the Star column holds the icon, so the icon
            // starts right after the text.
            decisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            decisionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var decisionTextLabel = new Label { TextColor = neutralColor };
            Grid.SetColumn(decisionTextLabel, 0);
            // The text label binds the whole Decision with the Text option, while the icon label
            // below binds only Decision.Id with no parameter. The same converter therefore serves
            // two different inputs.
            decisionTextLabel.SetBinding(Label.FormattedTextProperty, new Binding(
                "Decision",
                converter: GetResource<IValueConverter>("PosPayDecisionItemStatusIconConverter"),
                converterParameter: FormattedStringConverterOption.Text));
            decisionGrid.Children.Add(decisionTextLabel);

            var decisionIconLabel = new Label { TextColor = neutralColor };
            Grid.SetColumn(decisionIconLabel, 1);
            decisionIconLabel.SetBinding(Label.FormattedTextProperty, new Binding(
                "Decision.Id",
                converter: GetResource<IValueConverter>("PosPayDecisionItemStatusIconConverter")));
            decisionIconLabel.Style = GetResource<Style>("IconFontLabel");
            // This is set after the style, and a local value outranks a style setter, so Start
            // alignment wins whatever IconFontLabel specifies.
            decisionIconLabel.HorizontalTextAlignment = TextAlignment.Start;
            decisionGrid.Children.Add(decisionIconLabel);

            // decisionGrid occupies row 1, column 1 of summaryGrid, under the violation label.
            summaryGrid.Children.Add(decisionGrid);

            var presentedPayeeLabel = new Label();
            Grid.SetRow(presentedPayeeLabel, 1);
            Grid.SetColumn(presentedPayeeLabel, 2);
            presentedPayeeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.InitialData.ShowPresentedPayee", source: CarouselView));
            presentedPayeeLabel.TextColor = neutralColor;
            presentedPayeeLabel.SetBinding(Label.TextProperty, new MultiBinding
            {
                Converter = GetResource<IMultiValueConverter>("NullCoalesceConverter"),
                Bindings =
                {
                    new Binding("PresentedPayee1"),
                    new Binding("PresentedPayee2")
                }
            });
            summaryGrid.Children.Add(presentedPayeeLabel);

            root.Children.Add(summaryGrid);

            // Check image and decision actions
            var contentGrid = new Grid();
            Grid.SetRow(contentGrid, 1);
            // A 3.5:1 split; of 450 units, about 350 go to the image and 100 to the action column.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3.5, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Opacity on the container also applies to its child, so the check image is drawn at
            // 0.8 over black.
            var imageContainer = new ContentView
            {
                BackgroundColor = Color.Black,
                Opacity = 0.8
            };
            Grid.SetColumn(imageContainer, 0);

            var checkImageView = new CheckImageView();
            // The image view gets the whole item list and the current selection from the carousel,
            // alongside the single item bound below.
            checkImageView.SetBinding(CheckImageView.ItemsProperty, new Binding("BindingContext.ItemsSource", source: CarouselView));
            checkImageView.SetBinding(CheckImageView.SelectedItemProperty, new Binding("BindingContext.SelectedItem", source: CarouselView));
            // The per-item data comes from the proxy behaviour attached to the root grid rather
            // than from this cell's binding context. That depends on the proxy behaviour attached to
            // the root grid, so keep that registration in place.
            checkImageView.SetBinding(CheckImageView.ItemProperty, new Binding("Data", source: bindingProxyBehavior));
            imageContainer.Content = checkImageView;
            contentGrid.Children.Add(imageContainer);

            var actionGrid = new Grid { RowSpacing = 10 };
            Grid.SetColumn(actionGrid, 1);
            // The caption takes the stretching row and aligns its text to the bottom, so it sits
            // just above the buttons.
            actionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            actionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var imageCaptionLabel = new Label
            {
                Text = "Nonconforming Image",
                TextColor = neutralColor,
                FontSize = 12,
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(imageCaptionLabel, 0);
            actionGrid.Children.Add(imageCaptionLabel);

            var buttonGrid = new Grid { RowSpacing = 10 };
            Grid.SetRow(buttonGrid, 1);
            // Both inputs go to the keyed multi-value converter: the item's CanDecision flag and
            // the carousel's decision-window flag.
            buttonGrid.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = GetResource<IMultiValueConverter>("TruthyAndConditionConverter"),
                Bindings =
                {
                    new Binding("CanDecision"),
                    new Binding("BindingContext.Status.IsDecisionWindowOpen", source: CarouselView)
                }
            });
            // Two equal star rows split the button area evenly between Pay and Return.
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            buttonGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var payButton = new Button
            {
                Style = GetResource<Style>("PayButton"),
                HeightRequest = 42,
                Text = "Pay",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                AutomationId = "PayButton"
            };
            Grid.SetRow(payButton, 0);
            // The command lives on the carousel's context, while the parameter "." passes this
            // item's own binding context, so a single command serves every cell.
            payButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.PayDecisionItemCommand", source: CarouselView));
            payButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // When Decision.Id equals Pay, the toggled style replaces PayButton. When it stops
            // matching, the trigger restores the earlier Style.
            payButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("Decision.Id"),
                Value = PosPayDecisionItemStatus.Pay,
                Setters =
                {
                    new Setter { Property = VisualElement.StyleProperty, Value = GetResource<Style>("ToggledPayButton") }
                }
            });
            buttonGrid.Children.Add(payButton);

            var returnButton = new Button
            {
                Style = GetResource<Style>("RejectButton"),
                HeightRequest = 42,
                Text = "Return",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                AutomationId = "ReturnButton"
            };
            Grid.SetRow(returnButton, 1);
            returnButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ReturnDecisionItemCommand", source: CarouselView));
            returnButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // Mirrors the Pay trigger, matching the Return status and swapping in the toggled
            // reject style.
            returnButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("Decision.Id"),
                Value = PosPayDecisionItemStatus.Return,
                Setters =
                {
                    new Setter { Property = VisualElement.StyleProperty, Value = GetResource<Style>("ToggledRejectButton") }
                }
            });
            buttonGrid.Children.Add(returnButton);

            actionGrid.Children.Add(buttonGrid);

            var noPermissionFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 0,
                OutlineColor = neutralColor,
                BackgroundColor = Color.Transparent
            };
            Grid.SetRow(noPermissionFrame, 1);
            // This uses the same converter and window flag as buttonGrid, except that CanDecision
            // passes through Inverter first.
            noPermissionFrame.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = GetResource<IMultiValueConverter>("TruthyAndConditionConverter"),
                Bindings =
                {
                    new Binding("CanDecision", converter: GetResource<IValueConverter>("Inverter")),
                    new Binding("BindingContext.Status.IsDecisionWindowOpen", source: CarouselView)
                }
            });
            noPermissionFrame.Content = new Label
            {
                TextColor = neutralColor,
                BackgroundColor = Color.Transparent,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "You do not have permission to decision this item."
            };
            actionGrid.Children.Add(noPermissionFrame);

            var windowClosedFrame = new Frame { BackgroundColor = Color.Transparent };
            Grid.SetRow(windowClosedFrame, 1);
            // Visibility is the inverted window flag alone, with no item field involved, so this
            // frame depends only on the carousel's Status.
            windowClosedFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "BindingContext.Status.IsDecisionWindowOpen",
                converter: GetResource<IValueConverter>("Inverter"),
                source: CarouselView));
            windowClosedFrame.HasShadow = false;
            windowClosedFrame.CornerRadius = 0;
            windowClosedFrame.OutlineColor = neutralColor;
            windowClosedFrame.Content = new Label
            {
                TextColor = neutralColor,
                BackgroundColor = Color.Transparent,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "You cannot make decisions at this time."
            };
            actionGrid.Children.Add(windowClosedFrame);

            contentGrid.Children.Add(actionGrid);
            root.Children.Add(contentGrid);

            // The returned tree is not attached anywhere yet; the caller must place it in a
            // parent.
            return root;
        }
    }
}
