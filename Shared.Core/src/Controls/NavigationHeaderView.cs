/*
 * Builds a 60-high header whose left cell holds a menu button and a back button, with the title in
 * a centred middle column. Both buttons' visibility is driven by IsMenuVisible, the menu button
 * through a binding and the back button through a trigger, so exactly one of them is shown at a
 * time. All bindings use this view as their source, so the header does not depend on its binding
 * context. ContainerHeight reports the height request set here.
 */
using System.Windows.Input;
using Shared.Core.Interfaces;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Title bar over main content and panels: a menu button (while IsMenuVisible) or else a back
    /// button on the left, and the title in the middle.
    /// </summary>
    public class NavigationHeaderView : ContentView, INavigationHeaderView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(NavigationHeaderView), null);
        /// <summary>
        /// Defaults to true, so the menu button shows and the back button stays hidden until this
        /// is set false.
        /// </summary>
        public static readonly BindableProperty IsMenuVisibleProperty = BindableProperty.Create(nameof(IsMenuVisible), typeof(bool), typeof(NavigationHeaderView), true);
        public static readonly BindableProperty MenuCommandProperty = BindableProperty.Create(nameof(MenuCommand), typeof(ICommand), typeof(NavigationHeaderView), null);
        public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(NavigationHeaderView), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsMenuVisible
        {
            get => (bool)GetValue(IsMenuVisibleProperty);
            set => SetValue(IsMenuVisibleProperty, value);
        }

        public ICommand MenuCommand
        {
            get => (ICommand)GetValue(MenuCommandProperty);
            set => SetValue(MenuCommandProperty, value);
        }

        public ICommand BackCommand
        {
            get => (ICommand)GetValue(BackCommandProperty);
            set => SetValue(BackCommandProperty, value);
        }

        /// <summary>
        /// The height the header takes at the top of its container.
        /// </summary>
        public double ContainerHeight => HeightRequest;

        public NavigationHeaderView()
        {
            // ContainerHeight returns this value, so changing the height request here also changes
            // the height the header reports.
            HeightRequest = 60;

            var menuButton = new Button { Text = "Menu", AutomationId = "MenuButton", BackgroundColor = Color.Transparent };
            menuButton.SetBinding(Button.CommandProperty, new Binding(nameof(MenuCommand), source: this));
            // The menu button is visible exactly while IsMenuVisible is true.
            menuButton.SetBinding(IsVisibleProperty, new Binding(nameof(IsMenuVisible), source: this));

            // The back button takes the menu button's place while the menu is hidden.
            var backButton = new Button { Text = "Back", AutomationId = "BackButton", BackgroundColor = Color.Transparent, IsVisible = false };
            backButton.SetBinding(Button.CommandProperty, new Binding(nameof(BackCommand), source: this));
            // While IsMenuVisible is false the trigger sets the button visible; once it turns true
            // again the setter is undone and the button falls back to the hidden state it was
            // created with.
            backButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding(nameof(IsMenuVisible), source: this),
                Value = false,
                Setters = { new Setter { Property = IsVisibleProperty, Value = true } }
            });

            var titleLabel = new Label
            {
                AutomationId = "HeaderTitle",
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            // Equal 70-wide side columns keep the title centred; the right column stays empty.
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
            // Both buttons share column 0 and row 0, with the back button added last and drawn on
            // top, yet at most one of them is visible.
            grid.Children.Add(menuButton, 0, 0);
            grid.Children.Add(backButton, 0, 0);
            grid.Children.Add(titleLabel, 1, 0);

            Content = grid;
        }
    }
}
