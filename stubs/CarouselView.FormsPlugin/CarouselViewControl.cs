// Stand-in for the CarouselView.FormsPlugin package (not served here): a small carousel with the members
// Shared.Core calls. It shows the item at Position through ItemTemplate and moves on a Position change;
// it handles no swipes. Not the real library.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
	public enum CarouselViewOrientation
	{
		Horizontal,
		Vertical
	}

	public class CarouselViewControl : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null,
			propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).OnItemsSourceChanged(oldValue as IEnumerable, newValue as IEnumerable));

		public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null,
			propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).ShowPosition());

		public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay,
			propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).OnPositionChanged());

		public static readonly BindableProperty PositionSelectedCommandProperty = BindableProperty.Create(nameof(PositionSelectedCommand), typeof(ICommand), typeof(CarouselViewControl), null);

		public static readonly BindableProperty InterPageSpacingProperty = BindableProperty.Create(nameof(InterPageSpacing), typeof(int), typeof(CarouselViewControl), 0);

		public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(CarouselViewOrientation), typeof(CarouselViewControl), CarouselViewOrientation.Horizontal);

		public static readonly BindableProperty AnimateTransitionProperty = BindableProperty.Create(nameof(AnimateTransition), typeof(bool), typeof(CarouselViewControl), true);

		public IEnumerable ItemsSource
		{
			get => (IEnumerable)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}

		public DataTemplate ItemTemplate
		{
			get => (DataTemplate)GetValue(ItemTemplateProperty);
			set => SetValue(ItemTemplateProperty, value);
		}

		public int Position
		{
			get => (int)GetValue(PositionProperty);
			set => SetValue(PositionProperty, value);
		}

		public ICommand PositionSelectedCommand
		{
			get => (ICommand)GetValue(PositionSelectedCommandProperty);
			set => SetValue(PositionSelectedCommandProperty, value);
		}

		public int InterPageSpacing
		{
			get => (int)GetValue(InterPageSpacingProperty);
			set => SetValue(InterPageSpacingProperty, value);
		}

		public CarouselViewOrientation Orientation
		{
			get => (CarouselViewOrientation)GetValue(OrientationProperty);
			set => SetValue(OrientationProperty, value);
		}

		public bool AnimateTransition
		{
			get => (bool)GetValue(AnimateTransitionProperty);
			set => SetValue(AnimateTransitionProperty, value);
		}

		private void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
		{
			if (oldItems is INotifyCollectionChanged oldObservable)
			{
				oldObservable.CollectionChanged -= OnCollectionChanged;
			}
			if (newItems is INotifyCollectionChanged newObservable)
			{
				newObservable.CollectionChanged += OnCollectionChanged;
			}
			ShowPosition();
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowPosition();

		private void OnPositionChanged()
		{
			ShowPosition();

			var command = PositionSelectedCommand;
			if (command != null && command.CanExecute(null))
			{
				command.Execute(null);
			}
		}

		private bool TryGetItem(int position, out object item)
		{
			item = null;
			if (ItemsSource == null || position < 0)
			{
				return false;
			}

			int index = 0;
			foreach (var candidate in ItemsSource)
			{
				if (index++ == position)
				{
					item = candidate;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the template's content for the item at Position and shows it; with no such item or
		/// no template nothing is shown.
		/// </summary>
		private void ShowPosition()
		{
			if (ItemTemplate == null || !TryGetItem(Position, out var item))
			{
				Content = null;
				return;
			}

			var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
			var content = template?.CreateContent();
			var view = content as View ?? (content as ViewCell)?.View;
			if (view != null)
			{
				view.BindingContext = item;
			}
			Content = view;
		}
	}
}
