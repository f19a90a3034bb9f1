/*
 * Shows a text label and an icon glyph; the label comes from UpdateText, which runs again whenever
 * SelectedItem, Mask or Placeholder changes. Open copies ItemsSource into a list and builds a new
 * panel on every call, holding the title, a search bar, a no-items label, the item list and a
 * cancel button. The search filters that copy through DisplayText. A tapped item is written to
 * SelectedItem, whose change handler refreshes the label and invokes SelectedItemChanged, and the
 * panel is then hidden.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// A picker over ItemsSource: it shows the selected item's Mask property (or Placeholder) and,
    /// when tapped, opens a full-size panel listing the items with a search box; tapping an item
    /// selects it and closes the panel.
    /// </summary>
    public class ListViewPicker : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ListViewPicker), null);
        /// <summary>
        /// Two-way, so a pick made in the panel flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListViewPicker), null, BindingMode.TwoWay, propertyChanged: OnSelectedItemChanged);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ListViewPicker), null);
        public static readonly BindableProperty NoItemsTextProperty = BindableProperty.Create(nameof(NoItemsText), typeof(string), typeof(ListViewPicker), null);
        /// <summary>
        /// Only Mask and Placeholder refresh the label; Title, NoItemsText and SearchPlaceholder
        /// are read when Open builds the panel, so changing them affects only the next opening.
        /// </summary>
        public static readonly BindableProperty MaskProperty = BindableProperty.Create(nameof(Mask), typeof(string), typeof(ListViewPicker), null, propertyChanged: (b, o, n) => ((ListViewPicker)b).UpdateText());
        public static readonly BindableProperty SearchPlaceholderProperty = BindableProperty.Create(nameof(SearchPlaceholder), typeof(string), typeof(ListViewPicker), null);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ListViewPicker), null, propertyChanged: (b, o, n) => ((ListViewPicker)b).UpdateText());

        /// <summary>
        /// A plain delegate rather than an event, so owners can also raise it themselves.
        /// </summary>
        public EventHandler SelectedItemChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string NoItemsText
        {
            get => (string)GetValue(NoItemsTextProperty);
            set => SetValue(NoItemsTextProperty, value);
        }

        /// <summary>
        /// Name of the item property that is displayed; with none, the item itself is shown.
        /// </summary>
        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public string SearchPlaceholder
        {
            get => (string)GetValue(SearchPlaceholderProperty);
            set => SetValue(SearchPlaceholderProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        readonly Label _textLabel;
        readonly Label _iconLabel;

        public ListViewPicker()
        {
            _textLabel = new Label { VerticalTextAlignment = TextAlignment.Center, LineBreakMode = LineBreakMode.TailTruncation };
            // The icon sits in the auto-width column and can be hidden with SetIconVisibility.
            _iconLabel = new Label { Text = "\u25BE", VerticalTextAlignment = TextAlignment.Center };

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // The text takes the star column, the width left over after the icon, and is cut at
            // its tail when too long.
            grid.Children.Add(_textLabel, 0, 0);
            grid.Children.Add(_iconLabel, 1, 0);
            Content = grid;

            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Open();
            GestureRecognizers.Add(tap);

            // Needed at start because property callbacks do not run for default values; with
            // nothing selected this shows Placeholder.
            UpdateText();
        }

        public void SetIconVisibility(bool isVisible)
        {
            _iconLabel.IsVisible = isVisible;
        }

        static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (ListViewPicker)bindable;
            picker.UpdateText();
            // Invoked after the label has been updated, so handlers see the new text; setting an
            // equal item raises nothing, since the callback only runs on a change.
            picker.SelectedItemChanged?.Invoke(picker, EventArgs.Empty);
        }

        string DisplayText(object item)
        {
            // Mask is looked up by reflection as a public property on each item's runtime type;
            // with Mask "Name" and an item whose Name is "Checking" the result is "Checking". A
            // missing property or a null value gives null.
            if (item == null)
                return null;
            if (string.IsNullOrEmpty(Mask))
                return item.ToString();
            return item.GetType().GetProperty(Mask)?.GetValue(item)?.ToString();
        }

        void UpdateText()
        {
            // A selected item whose displayed value is null shows an empty label, not the
            // Placeholder.
            _textLabel.Text = SelectedItem != null ? DisplayText(SelectedItem) : Placeholder;
        }

        /// <summary>
        /// Opens the item list as a full-screen panel of the layout manager; a disabled picker
        /// does not open. The panel takes the Top target, so the Modal or FullModal panel that
        /// holds the picker stays open beneath it.
        /// </summary>
        public void Open()
        {
            if (!IsEnabled)
                return;

            var layoutManager = App.Current.LayoutManager;
            // A snapshot: items added to ItemsSource later appear only on the next Open, and a
            // null ItemsSource gives an empty list.
            var items = (ItemsSource ?? Enumerable.Empty<object>()).Cast<object>().ToList();

            var listView = new ListView { ItemsSource = items, AutomationId = "PickerList" };
            listView.ItemTemplate = new DataTemplate(() =>
            {
                var cell = new TextCell();
                // The cell shows Mask through a binding path, while search matches through
                // reflection in DisplayText; with no Mask, "." binds the item itself, shown by its
                // ToString.
                if (!string.IsNullOrEmpty(Mask))
                    cell.SetBinding(TextCell.TextProperty, Mask);
                else
                    cell.SetBinding(TextCell.TextProperty, ".");
                return cell;
            });
            listView.ItemTapped += (s, e) =>
            {
                // SelectedItem is set before the panel is hidden, so SelectedItemChanged handlers
                // run while it is still shown.
                SelectedItem = e.Item;
                layoutManager.HidePanel(ViewTarget.Top);
            };

            var search = new SearchBar { Placeholder = SearchPlaceholder, AutomationId = "PickerSearch" };
            search.TextChanged += (s, e) =>
            {
                var text = e.NewTextValue;
                // Always filters the full snapshot, so clearing the text restores every item; the
                // match is a case-insensitive substring, so "ch" finds "Checking", and items whose
                // text is null never match.
                listView.ItemsSource = string.IsNullOrEmpty(text)
                    ? items
                    : items.Where(x => DisplayText(x)?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            };

            var cancel = new Button { Text = "Cancel", AutomationId = "PickerCancel" };
            cancel.Clicked += (s, e) => layoutManager.HidePanel(ViewTarget.Top);

            // The no-items label is shown only when the snapshot is empty; a search that filters
            // every row away leaves it hidden.
            var page = new StackLayout
            {
                Padding = new Thickness(10),
                BackgroundColor = App.GetResourceValue("BackgroundColor", Color.White),
                Children =
                {
                    new Label { Text = Title, FontAttributes = FontAttributes.Bold },
                    search,
                    new Label { Text = NoItemsText, IsVisible = items.Count == 0 },
                    listView,
                    cancel
                }
            };

            // Overlay animation on the Top target; the item tap and Cancel both close the panel by
            // hiding that same target.
            layoutManager.LoadContentPanel(page, ViewTarget.Top, AnimationType.Overlay);
        }
    }
}
