using Xamarin.Forms;

namespace Shared.Core.Views
{
	public partial class PosPayIssuedItemsDetailView : BaseDetailCarouselView<ViewModels.PosPayIssuedItemsDetailViewModel>
	{
		public PosPayIssuedItemsDetailView()
		{
			InitializeComponent();
		}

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

				var accountLabel = CreateTotalsLabel(0, new Binding("Account.FullName"));
				grid.Children.Add(accountLabel);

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
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			return Application.Current.Resources[key];
		}
	}
}
