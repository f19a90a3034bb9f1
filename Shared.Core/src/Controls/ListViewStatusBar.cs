/*
 * Builds a bottom status bar for a list that slides vertically and shows an optional
 * decision-window time or closed notice plus an optional labelled counter pill. Render rebuilds
 * all children whenever the binding context changes. It reads HasDecisionWindow, HasCounter and
 * CounterLabel once, while the time, the open state and the counter are bound live to the
 * control's own properties. Render parks the bar at TranslationY 34, and setting DidInit then
 * slides it to 0 after a two-second delay. After that, IsHidden changes move it between 0 and its
 * rendered Height, and a private flag drops animation requests made while one is running.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Converters;
using Shared.Core.Themes.Font;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class ListViewStatusBar : Grid
    {
        /// <summary>
        /// Changes made before DidInit is true are stored but not animated, so until then the
        /// position comes only from Render and the init slide.
        /// </summary>
        public static readonly BindableProperty IsHiddenProperty = BindableProperty.Create(nameof(IsHidden), typeof(bool), typeof(ListViewStatusBar), default(bool),
            BindingMode.TwoWay, propertyChanged: async (bindable, oldValue, newValue) =>
            {
                var view = bindable as ListViewStatusBar;
                if (view.DidInit)
                {
                    await view.Animate();
                }
            });

        /// <summary>
        /// Render reads this once and appends a colon, for example "To approve:", so a later change
        /// appears only after the next binding context change.
        /// </summary>
        public static readonly BindableProperty CounterLabelProperty = BindableProperty.Create(nameof(CounterLabel), typeof(string), typeof(ListViewStatusBar), "To approve",
            BindingMode.TwoWay);

        public static readonly BindableProperty CounterProperty = BindableProperty.Create(nameof(Counter), typeof(int), typeof(ListViewStatusBar), default(int),
            BindingMode.TwoWay);

        public static readonly BindableProperty DecisionWindowProperty = BindableProperty.Create(nameof(DecisionWindow), typeof(DateTime), typeof(ListViewStatusBar), default(DateTime),
            BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            {
            });

        public static readonly BindableProperty HasDecisionWindowProperty = BindableProperty.Create(nameof(HasDecisionWindow), typeof(bool), typeof(ListViewStatusBar), default(bool),
            BindingMode.TwoWay);

        /// <summary>
        /// HasCounter defaults to true and HasDecisionWindow to false, so a bar with neither set
        /// shows only the counter section.
        /// </summary>
        public static readonly BindableProperty HasCounterProperty = BindableProperty.Create(nameof(HasCounter), typeof(bool), typeof(ListViewStatusBar), true,
            BindingMode.TwoWay);

        public static readonly BindableProperty IsDecisionWindowOpenProperty = BindableProperty.Create(nameof(IsDecisionWindowOpen), typeof(bool), typeof(ListViewStatusBar), false,
            BindingMode.TwoWay);

        /// <summary>
        /// The handler runs on every change of DidInit, including a change back to false, and each
        /// time it takes the init path of Animate.
        /// </summary>
        public static readonly BindableProperty DidInitProperty = BindableProperty.Create(nameof(DidInit), typeof(bool), typeof(ListViewStatusBar), false,
            BindingMode.TwoWay, propertyChanged: async (bindable, oldValue, newValue) =>
            {
                await (bindable as ListViewStatusBar).Animate(init: true);
            });

        /// <summary>
        /// 34 is the 2-unit strip row plus the 32-unit content row; it serves both as HeightRequest
        /// and as the starting downward offset.
        /// </summary>
        double _height = 34;
        /// <summary>
        /// While this is true, new Animate requests are discarded, not queued.
        /// </summary>
        bool _isAnimating;

        public ListViewStatusBar()
        {
        }

        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }

        public string CounterLabel
        {
            get { return (string)GetValue(CounterLabelProperty); }
            set { SetValue(CounterLabelProperty, value); }
        }

        public int Counter
        {
            get { return (int)GetValue(CounterProperty); }
            set { SetValue(CounterProperty, value); }
        }

        public DateTime DecisionWindow
        {
            get { return (DateTime)GetValue(DecisionWindowProperty); }
            set { SetValue(DecisionWindowProperty, value); }
        }

        public bool HasDecisionWindow {
            get { return (bool)GetValue(HasDecisionWindowProperty); }
            set { SetValue(HasDecisionWindowProperty, value); }
        }

        public bool HasCounter
        {
            get { return (bool)GetValue(HasCounterProperty); }
            set { SetValue(HasCounterProperty, value); }
        }

        public bool IsDecisionWindowOpen
        {
            get { return (bool)GetValue(IsDecisionWindowOpenProperty); }
            set { SetValue(IsDecisionWindowOpenProperty, value); }
        }

        public bool DidInit
        {
            get { return (bool)GetValue(DidInitProperty); }
            set { SetValue(DidInitProperty, value); }
        }

        /// <summary>
        /// Render is triggered only here, so a bar whose binding context is never set has no
        /// children.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            Render();
        }

        async Task Animate(bool init = false)
        {
            // The flag is checked before the init delay but set only after it, so during the
            // two-second wait it is still false and another call can start its own slide.
            if (_isAnimating)
            {
                return;
            }

            if (init)
            {
                await Task.Delay(2000);
            }

            _isAnimating = true;
            // The init path always targets 0. Otherwise IsHidden true targets 0 and false targets
            // Height, the laid-out height at call time; with Height 34 and IsHidden false, the bar
            // moves 34 units down.
            var translation = init || IsHidden ? 0 : Height;
            await this.TranslateTo(0, translation, 250, Easing.Linear);
            // Cleared only after the 250 ms linear slide has finished.
            _isAnimating = false;
        }

        void Render()
        {
            // Clearing first keeps repeated Render calls from stacking duplicate strips and
            // containers.
            Children.Clear();
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition() { Height = 2 },
                new RowDefinition() { Height = 32 }
            };

            // Frame Styling
            BackgroundColor = (Color)Application.Current.Resources["NegativeColor"];
            HorizontalOptions = LayoutOptions.FillAndExpand;
            // End alignment with the fixed HeightRequest keeps the bar at the bottom of the space
            // its parent gives it.
            VerticalOptions = LayoutOptions.End;
            RowSpacing = 0;
            ColumnSpacing = 0;
            HeightRequest = _height;

            // Fill Color
            var colorFill = new BoxView { HorizontalOptions = LayoutOptions.Fill, HeightRequest = 2, Color = (Color)Application.Current.Resources["SecondaryColor"] };
            // Row 0 holds the 2-unit coloured strip along the top edge.
            Children.Add(colorFill);
            Grid.SetRow(colorFill, 0);

            // Container
            var container = new Grid { Padding = new Thickness(10, 4, 10, 4), ColumnSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            // Decision Window
            if (HasDecisionWindow)
            {
                // The clock icon sits in the 20-unit-wide column 0.
                var deadlineLabel = new Label { TextColor = (Color)Application.Current.Resources["Special2Color"], FontSize = 15, Text = IconFont.DecisionClock, Style = (Style)Application.Current.Resources["IconFontLabel"],
                    VerticalTextAlignment = TextAlignment.Center
                };
                container.Children.Add(deadlineLabel);
                Grid.SetColumn(deadlineLabel, 0);

                var decisionWindowOpenLabel = new Label { TextColor = (Color)Application.Current.Resources["Special2Color"], FontSize = 12, FontAttributes = FontAttributes.Bold,
                    VerticalTextAlignment = TextAlignment.Center };
                decisionWindowOpenLabel.SetBinding(IsVisibleProperty, new Binding(nameof(IsDecisionWindowOpen), source: this));
                // The text follows DecisionWindow live; for example, 14:05 displays as "2:05 PM"
                // under an English culture.
                decisionWindowOpenLabel.SetBinding(Label.TextProperty, new Binding(nameof(DecisionWindow), stringFormat: "{0:h:mm tt}", source: this));
                container.Children.Add(decisionWindowOpenLabel);
                Grid.SetColumn(decisionWindowOpenLabel, 1);

                var decisionWindowClosedLabel = new Label { TextColor = (Color)Application.Current.Resources["Special2Color"], FontSize = 12, FontAttributes = FontAttributes.Bold, Text= "Decision Window Closed",
                    VerticalTextAlignment = TextAlignment.Center };
                // Both labels share column 1, and visibility bound to IsDecisionWindowOpen
                // directly and through InverseBooleanConverter decides which one shows.
                decisionWindowClosedLabel.SetBinding(IsVisibleProperty, new Binding(nameof(IsDecisionWindowOpen), converter: new InverseBooleanConverter(), source: this));
                container.Children.Add(decisionWindowClosedLabel);
                Grid.SetColumn(decisionWindowClosedLabel, 1);
            }

            if (HasCounter)
            {
                // Label
                var sideLabel = new Label
                {
                    TextColor = (Color)Application.Current.Resources["Special2Color"],
                    FontSize = 12,
                    FontAttributes = FontAttributes.Bold,
                    Text = $"{CounterLabel}:",
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };

                container.Children.Add(sideLabel);
                // Column 2 is Auto width, so it grows with the label text, and the star column 1
                // takes the remaining space.
                Grid.SetColumn(sideLabel, 2);

                // Counter
                var counter = new Frame
                {
                    Padding = new Thickness(7, 2, 7, 2),
                    Margin = new Thickness(5, 0, 0, 0),
                    CornerRadius = 12,
                    BackgroundColor = (Color)Application.Current.Resources["UrgentColor"],
                    HasShadow = false,
                    Triggers =
                        {
                            new DataTrigger(typeof(Frame))
                            {
                                // The trigger compares Counter with 0: at 0 the pill switches to
                                // SuccessColor, and any other value keeps the UrgentColor set
                                // above.
                                Binding = new Binding(nameof(Counter), source: this),
                                Value = 0,
                                Setters = { new Setter { Property = Frame.BackgroundColorProperty, Value = (Color)Application.Current.Resources["SuccessColor"] } }
                            }
                        }
                };

                var counterLabel = new Label
                {
                    TextColor = (Color)Application.Current.Resources["LightNeutralColor"],
                    BackgroundColor = Color.Transparent,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The text follows Counter live, passed through NumberAbbreviationConverter.
                counterLabel.SetBinding(Label.TextProperty, new Binding(nameof(Counter), converter: new NumberAbbreviationConverter(), source: this));
                counter.Content = counterLabel;

                container.Children.Add(counter);
                Grid.SetColumn(counter, 3);
            }

            Children.Add(container);
            // Row 1 is the 32-unit content row below the strip.
            Grid.SetRow(container, 1);

            // The bar starts a full 34 units down, the distance the init slide later covers. Each
            // later Render resets it here, even if the bar had already slid in.
            TranslationY = _height;
        }
    }
}
