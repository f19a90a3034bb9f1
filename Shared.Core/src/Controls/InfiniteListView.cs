/*
 * Extends ListView with scroll-state tracking, load-more paging, tap commands, selection
 * highlighting and an optional alternating-rows behavior. Both constructors end in Initialize,
 * which wires the item events, builds the footer and starts a one-second idle timer. When an item
 * disappears, the list is marked as scrolling, BeginScrollingCommand runs once and the quiet count
 * is zeroed. The timer then counts quiet seconds and, once the list is idle, clears IsScrolling,
 * runs FinishedScrollingCommand and stops. When the last entry of ItemsSource appears,
 * LoadMoreCommand runs, and IsLoadingMore shows or hides the footer spinner through SetLoading.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Behaviors;
using Shared.Core.Converters;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class InfiniteListView : ListView
    {
        /// <summary>
        /// Runs with a null parameter when the idle tick decides scrolling has stopped; the default
        /// binding mode is two-way.
        /// </summary>
        public static readonly BindableProperty FinishedScrollingCommandProperty =
            BindableProperty.Create("FinishedScrollingCommandProperty", typeof(ICommand), typeof(InfiniteListView), null, BindingMode.TwoWay);

        /// <summary>
        /// Runs with a null parameter once per scroll run, on the first item disappearance after
        /// the list was idle.
        /// </summary>
        public static readonly BindableProperty BeginScrollingCommandProperty =
            BindableProperty.Create("BeginScrollingCommandProperty", typeof(ICommand), typeof(InfiniteListView), null, BindingMode.TwoWay);

        /// <summary>
        /// Runs with a null parameter when the last entry of an IList ItemsSource appears.
        /// </summary>
        public static readonly BindableProperty LoadMoreCommandProperty =
            BindableProperty.Create("LoadMoreCommandProperty", typeof(ICommand), typeof(InfiniteListView), null, BindingMode.TwoWay);

        /// <summary>
        /// Each change is forwarded to SetLoading through OnIsLoadingMoreChanged, which toggles the
        /// footer spinner.
        /// </summary>
        public static readonly BindableProperty IsLoadingMoreProperty =
            BindableProperty.Create("IsLoadingMoreProperty", typeof(bool), typeof(InfiniteListView), false, BindingMode.TwoWay,
            propertyChanged: OnIsLoadingMoreChanged);

        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create("ItemTappedCommandProperty", typeof(ICommand), typeof(InfiniteListView), null, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to true; later changes add or remove the AlternatingRowsBehavior through
        /// OnHasAlternatingRowsChanged.
        /// </summary>
        public static readonly BindableProperty HasAlternatingRowsProperty =
            BindableProperty.Create("HasAlternatingRows", typeof(bool), typeof(InfiniteListView), true, BindingMode.TwoWay,
            propertyChanged: OnHasAlternatingRowsChanged);

        /// <summary>
        /// Gates only the converter calls that recolor cell views; the IsSelected and
        /// HasSelectedHighlight flags on item models are still updated.
        /// </summary>
        public static readonly BindableProperty HasSelectedHighlightProperty =
            BindableProperty.Create("HasSelectedHighlight", typeof(bool), typeof(InfiniteListView), true, BindingMode.TwoWay);

        /// <summary>
        /// On a phone, true turns off selection highlighting, so the selected model gets
        /// HasSelectedHighlight false and no cell is recolored.
        /// </summary>
        public static readonly BindableProperty IsMasterDetailProperty =
            BindableProperty.Create("IsMasterDetail", typeof(bool), typeof(InfiniteListView), false, BindingMode.TwoWay);

        /// <summary>
        /// Called directly with a cell's view and a bool to apply (true) or remove (false) the
        /// selected look.
        /// </summary>
        protected SelectedItemListViewConverter _converter = new SelectedItemListViewConverter();

        /// <summary>
        /// Quiet seconds counted by the idle tick; ItemDisappearing and the idle firing both reset
        /// it to 0.
        /// </summary>
        int _noScrollElapsedTime;
        /// <summary>
        /// The last item reported by ItemSelected, kept so its flags and highlight can be cleared
        /// when the selection moves.
        /// </summary>
        protected object PreviousSelectedItem;

        private bool _isScrolling;

        /// <summary>
        /// Timer callback; returning false tells Device.StartTimer to stop.
        /// </summary>
        Func<bool> _idleTick;
        /// <summary>
        /// Lets StartIdleTimer keep a single timer running; the tick sets it back to false when it
        /// stops.
        /// </summary>
        bool _idleTimerRunning;

        public bool HasAlternatingRows
        {
            get => (bool)GetValue(HasAlternatingRowsProperty);
            set => SetValue(HasAlternatingRowsProperty, value);
        }

        public bool HasSelectedHighlight
        {
            get => (bool)GetValue(HasSelectedHighlightProperty);
            set => SetValue(HasSelectedHighlightProperty, value);
        }

        public bool IsMasterDetail
        {
            get => (bool)GetValue(IsMasterDetailProperty);
            set => SetValue(IsMasterDetailProperty, value);
        }

        /// <summary>
        /// Created only on iOS in AddFooter; on other platforms it stays null and SetLoading does
        /// nothing.
        /// </summary>
        ActivityIndicator LoadingIndicator { get; set; }

        Timer _timer { get; set; }

        /// <summary>
        /// Source of the realized cells that GetTemplatedCell searches.
        /// </summary>
        protected ITemplatedItemsList<Cell> TemplatedItemsList => TemplatedItems;

        /// <summary>
        /// Raises PropertyChanged only on a real change; OnBeginScrolling sets it true and the idle
        /// tick sets it false.
        /// </summary>
        public bool IsScrolling
        {
            get => _isScrolling;
            set
            {
                if (_isScrolling == value)
                {
                    return;
                }

                _isScrolling = value;
                OnPropertyChanged(nameof(IsScrolling));
            }
        }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        public ICommand FinishedScrollingCommand
        {
            get => (ICommand)GetValue(FinishedScrollingCommandProperty);
            set => SetValue(FinishedScrollingCommandProperty, value);
        }

        public ICommand BeginScrollingCommand
        {
            get => (ICommand)GetValue(BeginScrollingCommandProperty);
            set => SetValue(BeginScrollingCommandProperty, value);
        }

        public bool IsLoadingMore
        {
            get => (bool)GetValue(IsLoadingMoreProperty);
            set => SetValue(IsLoadingMoreProperty, value);
        }

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        static void OnIsLoadingMoreChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var listView = bindable as InfiniteListView;
            // Controls of other types are ignored; newValue is always a bool for this property.
            listView?.SetLoading((bool)newValue);
        }

        static void OnHasAlternatingRowsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var listView = bindable as InfiniteListView;
            if (listView == null)
            {
                return;
            }

            // Copied with ToList so the loop below can remove from Behaviors without enumerating
            // that collection at the same time.
            var existing = listView.Behaviors.OfType<AlternatingRowsBehavior>().ToList();
            if ((bool)newValue)
            {
                // Skips adding when a behavior is already present, for example the one added in
                // Initialize, so rows are never styled twice.
                if (existing.Count == 0)
                {
                    listView.Behaviors.Add(new AlternatingRowsBehavior());
                }
            }
            else
            {
                foreach (var behavior in existing)
                {
                    listView.Behaviors.Remove(behavior);
                }
            }
        }

        protected virtual void Initialize()
        {
            // This adds the behavior for the default value. Changing HasAlternatingRows later
            // adds or removes the behavior.
            if (HasAlternatingRows)
            {
                Behaviors.Add(new AlternatingRowsBehavior());
            }

            // Selection updates the model flags and cell colors; a tap separately runs
            // ItemTappedCommand.
            ItemSelected += OnItemSelected;
            ItemTapped += OnItemTapped;

            BackgroundColor = Color.Transparent;
            // The footer is always set; it holds a spinner only on iOS.
            AddFooter();

            // Items appearing drive load-more, and items disappearing drive scroll tracking.
            ItemAppearing += InfiniteListView_ItemAppearing;
            ItemDisappearing += InfiniteListView_ItemDisappearing;

            // Execute FinishedScrollingCommand & Stopped Scrolling
            _idleTick = () =>
            {
                // The timer ticks once per second. After a reset to 0, ticks one and two raise
                // the count to 2, and tick three fires and stops the timer. Scrolling starts it
                // again.
                if (_noScrollElapsedTime >= 2)
                {
                    IsScrolling = false;
                    if (FinishedScrollingCommand != null && FinishedScrollingCommand.CanExecute(null))
                    {
                        FinishedScrollingCommand.Execute(null);
                    }
                    // Reset so the next idle run starts from 0.
                    _noScrollElapsedTime = 0;
                    _idleTimerRunning = false;
                    return false;
                }
                    
                // A quiet second is counted, and returning true keeps the timer alive.
                _noScrollElapsedTime++;
                return true;
            };
            // Because this runs at construction, the tick fires about three seconds later with
            // IsScrolling already false and runs FinishedScrollingCommand once if one is bound by
            // then.
            StartIdleTimer();
        }

        private void StartIdleTimer()
        {
            // A scroll run that starts while the timer is still counting reuses it, because
            // ItemDisappearing zeroes the count anyway.
            if (_idleTimerRunning)
            {
                return;
            }

            _idleTimerRunning = true;
            // Ticks every second until _idleTick returns false.
            Device.StartTimer(new TimeSpan(0, 0, 1), _idleTick);
        }

        /// <summary>
        /// Uses RetainElement caching when no strategy is given.
        /// </summary>
        public InfiniteListView() : this(ListViewCachingStrategy.RetainElement)
        {
        }

        public InfiniteListView(ListViewCachingStrategy strategy) : base(strategy)
        {
            // Initialize is virtual and called here, so a subclass override runs before that
            // subclass's constructor body.
            Initialize();
        }

        /// <summary>
        /// The previous model loses IsSelected and HasSelectedHighlight, the new one gains
        /// IsSelected, and cell views are recolored only when highlighting applies.
        /// </summary>
        protected virtual void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            bool changeColor = false;

            BaseListItemModel previousSelectedItem = PreviousSelectedItem as BaseListItemModel;

            if (previousSelectedItem != null)
            {
                previousSelectedItem.IsSelected = false;
                previousSelectedItem.HasSelectedHighlight = false;
            }

            BaseListItemModel selectedItem = e.SelectedItem as BaseListItemModel;

            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
                // For example, a phone with IsMasterDetail true gives false || false = false, so
                // there is no highlight; a tablet gives true whatever IsMasterDetail is.
                changeColor = Device.Idiom != TargetIdiom.Phone || !IsMasterDetail;
                selectedItem.HasSelectedHighlight = changeColor;
            }

            // Clears the old cell's look and then applies the new one; a cell that is not realized
            // is passed to the converter as a null view.
            if (changeColor && HasSelectedHighlight)
            {
                Cell previousItemCell = GetTemplatedCell(PreviousSelectedItem);
                _converter.Convert((previousItemCell as ViewCell)?.View, null, false, null);

                Cell selectedItemCell = GetTemplatedCell(e.SelectedItem);
                _converter.Convert((selectedItemCell as ViewCell)?.View, null, true, null);
            }

            // Stored even when null, as on deselection, so the next selection finds nothing to
            // clear.
            PreviousSelectedItem = e.SelectedItem;
        }

        protected virtual Cell GetTemplatedCell(object item)
        {
            // Matches by reference on BindingContext and returns the first realized cell bound to
            // the item, or null.
            return TemplatedItemsList.FirstOrDefault(x => x.BindingContext == item);
        }

        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Null items and commands that refuse the item are ignored; the tapped item is the
            // command parameter.
            if (e.Item != null && ItemTappedCommand != null && ItemTappedCommand.CanExecute(e.Item))
            {
                ItemTappedCommand.Execute(e.Item);
            }
        }

        /// <summary>
        /// Draws the ActivityIndicator at the bottom of the screen.
        /// This allows the user to see that their loading more content
        /// </summary>
        void AddFooter()
        {
            // The 12-unit top and bottom padding leaves space under the last row on every
            // platform, even without a spinner.
            var container = new StackLayout
            {
                Padding = new Thickness(0, 12, 0, 12),
                BackgroundColor = Color.Transparent
            };

            if (Device.RuntimePlatform == Device.iOS)
            {
                var loadingIndicator = new ActivityIndicator
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Style = (Style)App.GetResourceValue("SpinnerStyle")
                };

                LoadingIndicator = loadingIndicator;
                container.Children.Add(LoadingIndicator);
            }

            Footer = container;
        }

        protected virtual void SetLoading(bool isLoading)
        {
            if (LoadingIndicator == null)
            {
                return;
            }

            var items = ItemsSource as IList;
            // When ItemsSource is not an IList or is empty, the spinner keeps its current state.
            if (items != null && items.Count > 0)
            {
                // IsVisible and IsRunning are set together so a hidden spinner does not keep
                // animating.
                LoadingIndicator.IsRunning = LoadingIndicator.IsVisible = isLoading;
            }
        }

        void OnBeginScrolling()
        {
            // Only the first disappearance of a scroll run starts it; later ones only reset the
            // quiet count.
            if (IsScrolling == false)
            {
                IsScrolling = true;
                // Restarts the timer if it stopped after the last idle.
                StartIdleTimer();

                // Execute BeginScrollingCommand
                if (BeginScrollingCommand != null && BeginScrollingCommand.CanExecute(null))
                {
                    BeginScrollingCommand.Execute(null);
                }
            }
        }

        void InfiniteListView_ItemDisappearing(object sender, ItemVisibilityEventArgs e)
        {
            OnBeginScrolling();
            // Zeroing on every disappearance keeps the idle tick from firing while items are still
            // leaving the screen.
            _noScrollElapsedTime = 0;
        }

        async Task BounceListView(Action callback = null)
        {
            await Task.Delay(200);
            int start = 0;
            int end = -100;

            Animation animate = new Animation(d => TranslationY = d, start, end, Easing.Linear);

            animate.Commit(this, "BounceInAnimation", 1, 200, null, (length, result) =>
            {
                animate = new Animation(d => TranslationY = d, end, start, Easing.BounceOut);

                animate.Commit(this, "BounceOutAnimation", 16, 600, null, (l, r) =>
                {
                    callback?.Invoke();
                });
            });
        }

        /// <summary>
        /// With 20 items, lastIndex is 19, and LoadMoreCommand runs only when e.Item is the same
        /// object as items[19]; any exception from the check or the command is caught here and not
        /// rethrown.
        /// </summary>
        protected virtual async Task HandleItemAppearing(object sender, ItemVisibilityEventArgs e, IList items)
        {
            try
            {
                if (items == null || e.Item == null || items.Count == 0)
                {
                    return;
                }

                var lastIndex = items.Count - 1;
                if (e.Item == items[lastIndex] && LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
                {
                    LoadMoreCommand.Execute(null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// An ItemsSource that is not an IList arrives as null, so it never triggers
        /// LoadMoreCommand.
        /// </summary>
        protected virtual async void InfiniteListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            await HandleItemAppearing(sender, e, ItemsSource as IList);
        }
    }
}
