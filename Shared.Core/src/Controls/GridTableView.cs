using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// A one-column grid that stacks its children: each child, whether listed in XAML or added
    /// later through Add, gets the next row of automatic height.
    /// </summary>
    public class GridTableView : Grid
    {
        public static readonly BindableProperty HasAlternatingRowsProperty = BindableProperty.Create(nameof(HasAlternatingRows), typeof(bool), typeof(GridTableView), true);

        public bool HasAlternatingRows
        {
            get => (bool)GetValue(HasAlternatingRowsProperty);
            set => SetValue(HasAlternatingRowsProperty, value);
        }

        public void Add(View view)
        {
            Children.Add(view);
        }

        /// <summary>
        /// The second argument is a row style; null keeps the row as it is.
        /// </summary>
        public void Add(View view, Style rowStyle)
        {
            if (rowStyle != null)
                view.Style = rowStyle;
            Children.Add(view);
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);

            if (child is View view)
            {
                var row = Children.IndexOf(view);
                while (RowDefinitions.Count <= row)
                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                SetRow(view, row);

                // Odd rows get a light shade when alternating rows are on.
                if (HasAlternatingRows && row % 2 == 1 && view.BackgroundColor == Color.Default)
                    view.BackgroundColor = App.GetResourceValue("LightNeutralColor", Color.Default);
            }
        }
    }
}
