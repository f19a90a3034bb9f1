/*
 * Keeps a detail carousel's visible page, its selected item and a paged item list in step, and
 * fetches further pages as the user swipes near the end. Setting ItemsSource or SelectedItem
 * triggers SetPosition, which turns the selection into the Position index by matching keys.
 * PositionSelected runs the other way: it takes the index the view reports and turns it back into
 * a selection. LoadSearchResults appends the next page through the list service and then points
 * Position back at the selected item. The busy flags on both the view model and the collection
 * keep loads from overlapping.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models.Common;
using Shared.Core.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Helpers;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
  /// <summary>
  /// Carousel view model over keyed items; binding the collection or the selection sets Position,
  /// and reaching the last loaded item triggers a page load.
  /// </summary>
  public class BaseDetailCarouselViewModel<TItem> : BaseDetailViewModel, IDetailCarouselViewModel
    where TItem : class, IKeyedModel
  {
    /// <summary>
    /// Source of pages for LoadSearchResults; the Pager sets skip and take.
    /// </summary>
    private readonly IMasterDetailListService<TItem> _listService;
    /// <summary>
    /// Token of the latest Debounce call; a timer runs its callback only while its own token is
    /// still stored here.
    /// </summary>
    private Guid _debounce;
    private ICommand _positionSelectingCommand;

    public ICommand ClearItemsSourceCommand
    {
      get => (ICommand) GetValue(ClearItemsSourceCommandProperty);
      set => SetValue(ClearItemsSourceCommandProperty, value);
    }
    
    public static readonly BindableProperty ClearItemsSourceCommandProperty = BindableProperty.Create(
      nameof(ClearItemsSourceCommand), 
      typeof(ICommand), 
      typeof(BaseDetailCarouselViewModel<TItem>));
    
    public DetailedPagerInfo Pager
    {
      get => (DetailedPagerInfo) GetValue(PagerProperty);
      set => SetValue(PagerProperty, value);
    }
    
    public static readonly BindableProperty PagerProperty = 
      BindableProperty.Create(nameof(Pager),
        typeof(DetailedPagerInfo), 
        typeof(BaseDetailCarouselViewModel<TItem>));
    
    public SynchronizedObservableCollection<TItem> ItemsSource
    {
      get => (SynchronizedObservableCollection<TItem>) GetValue(ItemsSourceProperty);
      set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>
    /// Assigning a collection marks the view model as initialised, which PositionSelected needs
    /// before it loads more, and moves Position onto the current selection.
    /// </summary>
    public static readonly BindableProperty ItemsSourceProperty = 
      BindableProperty.Create(nameof(ItemsSource),
        typeof(SynchronizedObservableCollection<TItem>), 
        typeof(BaseDetailCarouselViewModel<TItem>),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
          (bindable as BaseDetailCarouselViewModel<TItem>).DidInit = true;
          (bindable as BaseDetailCarouselViewModel<TItem>)?.SetPosition();
        },
        defaultBindingMode: BindingMode.TwoWay);

    public TItem SelectedItem
    {
      get => (TItem) GetValue(SelectedItemProperty);
      set => SetValue(SelectedItemProperty, value);
    }

    /// <summary>
    /// Any change of selection, including one from the view through the two-way binding, recomputes
    /// Position by key.
    /// </summary>
    public static readonly BindableProperty SelectedItemProperty = 
      BindableProperty.Create(nameof(SelectedItem),
        typeof(TItem), 
        typeof(BaseDetailCarouselViewModel<TItem>),
        propertyChanged: (bindable, oldValue, newValue) => (bindable as BaseDetailCarouselViewModel<TItem>)?.SetPosition(),
        defaultBindingMode: BindingMode.TwoWay);
    
    public int TotalCount
    {
      get => (int)GetValue(TotalCountProperty);
      set => SetValue(TotalCountProperty, value);
    }
    
    /// <summary>
    /// Starts at 0, so PositionSelected never loads more until the server total is set, because
    /// Count &lt; 0 can't hold.
    /// </summary>
    public static readonly BindableProperty TotalCountProperty = 
      BindableProperty.Create(nameof(TotalCount), 
        typeof(int), 
        typeof(BaseDetailCarouselViewModel<TItem>), 
        0,
        defaultBindingMode: BindingMode.TwoWay);

    public ICommand LoadSearchResultsCommand { get; set; }

    public ICommand PositionSelectedCommand { get; set; }

    public ICommand PositionSelectingCommand
    {
      get => _positionSelectingCommand; 
      set
      {
        if (_positionSelectingCommand != value)
        {
          _positionSelectingCommand = value;
          OnPropertyChanged(nameof(PositionSelectingCommand));
        }
      }
    }
    
    private bool _canAnimateTransition;
    public bool CanAnimateTransition
    {
      get => _canAnimateTransition;
      set => SetValue(ref _canAnimateTransition, value);
    }

    private int _position;
    public int Position
    {
      get => _position;
      set => SetValue(ref _position, value);
    }

    /// <summary>
    /// Written by SetPosition alongside _previousKey; both are reset when the list empties.
    /// </summary>
    private int _previousPosition = -2;
    private string _previousKey = string.Empty;

    /// <summary>
    /// Page size sent as Pager.Take; subclasses may override the default of 15.
    /// </summary>
    protected virtual int Take { get; set; } = 15;
    
    public BaseDetailCarouselViewModel(IMasterDetailListService<TItem> listService)
    {
      _listService = listService;
      // Transitions animate by default only off phones; RemoveItem switches this on for a moment.
      CanAnimateTransition = !IsPhone;
    }

    /// <summary>
    /// Returns the loaded item at Position, or null when Position is past the last index. Any
    /// exception from the lookup, for example from a null ItemsSource, is written to the console
    /// and also yields null.
    /// </summary>
    protected TItem GetCurrentPositionItem()
    {
      try
      {
        if (Position > ItemsSource.Count - 1)
        {
          return null;
        }
        return ItemsSource[Position];
      }
      catch (Exception e)
      {
        Console.WriteLine(e);
      }
      return null;
    }
    
    /// <summary>
    /// Finds the selection by Key, not by reference, so an item loaded again still matches. When
    /// SelectedItem is null, a null entry or an entry with a null key matches. Returns -1 when
    /// nothing matches.
    /// </summary>
    protected int GetItemPosition()
    {
      for (int i = 0; i < ItemsSource.Count; i++)
      {
        if (ItemsSource[i]?.Key == SelectedItem?.Key) return i;
      }
      return -1;
    }
    
    /// <summary>
    /// With no argument, Position follows SelectedItem; with an index, SelectedItem follows that
    /// index. An empty or null list clears both. Example: three items and SetPosition(2) store 2,
    /// select the third item, and that selection change calls back in and sets Position to 2 again
    /// through the notifying setter.
    /// </summary>
    protected virtual void SetPosition(int position = -1)
    {
      if (ItemsSource == null || !ItemsSource.Any())
      {
        // Clearing the selection calls this method again; that inner pass finds SelectedItem null
        // and only sets Position.
        if (SelectedItem != null)
        {
          Position = -1;
          SelectedItem = null;
          _previousKey = string.Empty;
        }
        Position = -1;
        return;
      }
      if (position > -1)
      {
        // The backing field is written without notification, so GetCurrentPositionItem reads the
        // new index before the selection change raises Position.
        _position = position;
        var currentItem = GetCurrentPositionItem();
        if (currentItem == null) return;
        SelectedItem = currentItem;
        _previousPosition = Position;
        _previousKey = SelectedItem.Key;
        return;
      }
      Position = GetItemPosition();
    }
    
    protected void ClearItemsSource()
    {
      // A missing command or one that can't run is skipped silently.
      if (ClearItemsSourceCommand?.CanExecute(null) == true) ClearItemsSourceCommand.Execute(null);
    }
    
    protected override void SetCommands()
    {
      base.SetCommands();
      LoadSearchResultsCommand = new Command(async () => await LoadSearchResults());
      PositionSelectedCommand = new Command(async () => await PositionSelected());
      PositionSelectingCommand = new Command(async () => await PositionSelecting());
    }

    /// <summary>
    /// The PositionSelectingCommand calls this method, which does nothing at this level.
    /// </summary>
    protected virtual async Task PositionSelecting(Action beforeLoadMore = null, Action afterLoadMore = null) {}

    /// <summary>
    /// Called when the carousel settles on a page. It selects the item at Position and hands that
    /// item to beforeLoadMore. When this is the last loaded item and the server reports more, it
    /// fetches the next page and then runs afterLoadMore. Example: 15 loaded, TotalCount 40,
    /// Position 14 gives 14 + 1 == 15 and 15 &lt; 40, so it loads.
    /// </summary>
    protected virtual async Task PositionSelected(Action<TItem> beforeLoadMore = null, Action afterLoadMore = null)
    {
      SetPosition(Position);
      var item = SelectedItem;
      if (item == null) return;
      
      beforeLoadMore?.Invoke(item);
      
      if (DidInit && ItemsSource != null && Position + 1 == ItemsSource.Count && ItemsSource.Count < TotalCount)
      {
        await LoadSearchResults(true);
        afterLoadMore?.Invoke();
      }
    }

    /// <summary>
    /// Runs callback once, debounce milliseconds after the last of a burst of calls and at least 5
    /// ms. Example: calls at 0 ms and 100 ms with 200 leave only the second token, so a single
    /// callback fires at 300 ms.
    /// </summary>
    protected void Debounce(int debounce = 200, Action callback = null)
    {
      var key = Guid.NewGuid();
      _debounce = key;
      Device.StartTimer(new TimeSpan(0, 0, 0, 0, Math.Max(5, debounce)), () =>
      {
        if (_debounce == key) callback?.Invoke();
        // Returning false stops Device.StartTimer from repeating.
        return false;
      });
    }
    
    protected void AddItem(TItem item)
    {
      ItemsSource.Add(item);
      // Selecting the new item moves Position onto it by key.
      SelectedItem = item;
    }

    protected void RemoveItem(TItem item)
    {
      // Removal always animates, even on phones; afterwards the default for the device is
      // restored.
      CanAnimateTransition = true;
      ItemsSource.Remove(item);
      CanAnimateTransition = !IsPhone;
    }

    protected bool CheckIsBusy()
    {
      // Treats a busy collection like a busy view model, so no load begins while either one is
      // working.
      return ItemsSource?.IsBusy == true || IsBusy;
    }
    
    /// <summary>
    /// Appends the next page; the skip value equals the number already loaded, so 15 items give
    /// Skip 15. An empty result or a thrown exception leaves the list as it is. IsBusy is reset on
    /// every path.
    /// </summary>
    protected virtual async Task LoadSearchResults(bool isLoadingMore = false)
    {
      if (CheckIsBusy() || ItemsSource == null) return;
      
      IsBusy = true;
      
      try
      {
        Pager.Skip = ItemsSource.Count;
        Pager.Take = Take;
        var results = await _listService?.GetMasterDetailItemsListAsync(Pager);
        
        if (results?.Items == null || !results.Items.Any())
        {
          IsBusy = false;
          return;
        }
        
        ItemsSource?.AddRange(results.Items);
        
        // Appending can shift indexes, so Position is put back on the selection, or on the first
        // item if the selection is not in the list.
        var index = ItemsSource.IndexOf(SelectedItem);
        Position = index > -1 ? index : 0;
      }
      catch (Exception e)
      {
        AppCenterHelper.TrackError(e);
      }

      IsBusy = false;
    }
  }
}
