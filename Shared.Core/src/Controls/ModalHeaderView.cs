/*
 * Builds a 60-high header from a three-column grid whose fixed 70-wide side columns keep the title
 * centred over the full width. The title label and the close button bind to this view's own Title
 * and BackCommand, so they work whatever binding context the header has.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Header of a modal panel: the title and a close button that runs BackCommand.
    /// </summary>
    public class ModalHeaderView : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ModalHeaderView), null);
        public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(ModalHeaderView), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ICommand BackCommand
        {
            get => (ICommand)GetValue(BackCommandProperty);
            set => SetValue(BackCommandProperty, value);
        }

        public ModalHeaderView()
        {
            HeightRequest = 60;

            var closeButton = new Button { Text = "Close", AutomationId = "CloseButton", BackgroundColor = Color.Transparent };
            // With no BackCommand the button does nothing; with one, the button's enabled state
            // follows its CanExecute.
            closeButton.SetBinding(Button.CommandProperty, new Binding(nameof(BackCommand), source: this));

            var titleLabel = new Label
            {
                AutomationId = "HeaderTitle",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            // Equal side columns keep the star-sized title column in the middle of the header.
            var grid = new Grid
            {
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(70) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(70) }
                }
            };
            // The left column stays empty and balances the close button on the right.
            grid.Children.Add(titleLabel, 1, 0);
            grid.Children.Add(closeButton, 2, 0);

            Content = grid;
        }
    }
}
