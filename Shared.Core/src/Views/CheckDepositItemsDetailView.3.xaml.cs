/*
 * Builds in code the row layout that this partial view returns from its CreateDefaultDataTemplate
 * override. The row shows an item type, a dollar amount and a status icon. Every binding uses a
 * property-name path, so it resolves against whatever BindingContext the row receives. Styles,
 * colors and the converter are looked up by key in the application resources when the row is
 * built, so those keys must exist by then.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Shared.Core.Themes.Font;
using Shared.Core.ViewModels;

namespace Shared.Core.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CheckDepositItemsDetailView : BaseDetailCarouselView<CheckDepositItemsDetailViewModel>
	{
        /// <summary>
        /// Each call builds a new Grid tree, so rows never share controls.
        /// </summary>
        protected override object CreateDefaultDataTemplate()
        {
            // The row has one star-height row and four columns. Column 0 takes the leftover width,
            // 1 and 2 size to their content, and 3 is fixed at 40 units for the icon. Column 1
            // holds no child, so its Auto width is zero, but its column spacing of 5 still adds to
            // the gap.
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
                            // Tail truncation lets a long type name give way in the star column
                            // instead of pushing the amount off the row. The converter is applied
                            // to the ItemType value before it is shown.
                            Style = (Style)Application.Current.Resources["ListRowPrimaryLabel"],
                            LineBreakMode = LineBreakMode.TailTruncation,
                            VerticalTextAlignment = TextAlignment.Center,
                        }.Bind(Label.TextProperty, nameof(CheckDepositItemDetailViewModel.ItemType), converter: Application.Current.Resources["NullCoalesceConverter"] as Xamarin.Forms.IValueConverter),
                        0, 0
                    },

                    {
                        new Label
                        {
                            // The format string puts a literal dollar sign before a grouped,
                            // two-decimal number. For example, 1234.5 shows as "$1,234.50" and 0
                            // shows as "$0.00".
                            Style = (Style)Application.Current.Resources["ListRowPrimaryDetail"],
                            HorizontalTextAlignment = TextAlignment.End,
                            VerticalTextAlignment = TextAlignment.Center
                        }.Bind(Label.TextProperty, nameof(CheckDepositItemDetailViewModel.ValidatedAmount), stringFormat: "${0:#,##0.00}"),
                        2, 0
                    },

                    {
                        new ContentView
                        {
                            // This alert icon is visible by default and is hidden only when the
                            // trigger's Valid binding matches "True". Any other value, including a
                            // missing property, leaves the alert showing.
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
                                    // The path is a literal string rather than a nameof reference,
                                    // so renaming the view-model property will not update it.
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
                            // This check icon shares column 3 with the alert icon. Its default and
                            // trigger setter are the reverse of the alert's, so the same Valid
                            // match that hides the alert reveals this one.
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
                                    // This trigger must keep the same path and value as the
                                    // alert's trigger, or both icons, or neither, could show at
                                    // once.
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
	}
}
