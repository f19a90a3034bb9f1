using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckDepositItemsDetailView : BaseDetailCarouselView<ViewModels.CheckDepositItemsDetailViewModel>
    {
		public CheckDepositItemsDetailView ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Builds each detail row as a two-column grid: the caption takes only the width it needs
        /// and the value fills the rest, so a long value is cut at its end instead of pushing the
        /// caption aside.
        /// </summary>
        private DataTemplate CreateDetailRowTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var captionLabel = new Label();
                Grid.SetColumn(captionLabel, 0);
                captionLabel.Style = (Style)FindStaticResource("TableRowPrimaryLabel");
                captionLabel.SetBinding(Label.TextProperty, "Label");
                grid.Children.Add(captionLabel);

                var valueLabel = new Label();
                Grid.SetColumn(valueLabel, 1);
                valueLabel.LineBreakMode = LineBreakMode.TailTruncation;
                valueLabel.Style = (Style)FindStaticResource("TableRowPrimaryDetail");
                // A null Value goes through NullCoalesceConverter so the row shows a filled-in
                // value rather than an empty cell.
                valueLabel.SetBinding(Label.TextProperty, new Binding("Value", converter: (IValueConverter)FindStaticResource("NullCoalesceConverter")));
                grid.Children.Add(valueLabel);

                return grid;
            });
        }

        /// <summary>
        /// Looks in this view's resources first, then the application's; returns null when neither
        /// holds the key, which makes the casting callers set a null style or converter.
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
    }
}
