/*
 * Holds a paged list as a flat ItemsSource and mirrors it into GroupedItemsSource, with one group
 * per GroupedKey value, for grouped list views. The constructor hooks ItemSourceChanged to the
 * collection, so each add or remove on it also updates the groups and HasItems. Loads, refreshes
 * and load-more all go through LoadSearchResults. A fresh load clears both collections and starts
 * at skip 0, and load-more appends from the current count. Busy flags on the view model and on
 * both collections stop overlapping loads.
 */
using Shared.Core.Controls;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models.Common;
using Shared.Core.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static System.Collections.Specialized.NotifyCollectionChangedAction;

namespace Shared.Core.ViewModels
{
  public class BaseMasterListViewModel<TItem> : BaseMasterViewModel, IMasterListViewModel
    where TItem : class, IKeyedModel
  {
    /// <summary>
    /// Derived view of ItemsSource, kept up by ItemSourceChanged and not meant to be filled
    /// directly.
    /// </summary>
    public SynchronizedObservableCollection<Grouping<string, TItem>> GroupedItemsSource { get; set; } =
      new SynchronizedObservableCollection<Grouping<string, TItem>>();

    private SynchronizedObservableCollection<TItem> _itemsSource = new SynchronizedObservableCollection<TItem>();
    /// <summary>
    /// Gives each item's group title; AppendGroupedItem calls it for every added item, so a
    /// subclass must supply it.
    /// </summary>
    protected virtual Func<TItem, string> GroupedKey { get; }
    public SynchronizedObservableCollection<TItem> ItemsSource
    {
      get => _itemsSource;
      set
      {
        if (_itemsSource != value)
        {
          _itemsSource = value;
          OnPropertyChanged(nameof(ItemsSource));
        }
      }
    }

    /// <summary>
    /// Starts true so an empty state is not shown before the first load finishes.
    /// </summary>
    private bool _hasItems = true;
    public bool HasItems
    {
      get => _hasItems;
      set => SetValue(ref _hasItems, value);
    }

    private bool _isRefreshingItemsSources;
    public bool IsRefreshingItemsSource
    {
      get => _isRefreshingItemsSources;
      set => SetValue(ref _isRefreshingItemsSources, value);
    }

    private bool _isLoadingMoreItems;
    public bool IsLoadingMoreItems
    {
      get => _isLoadingMoreItems;
      set => SetValue(ref _isLoadingMoreItems, value);
    }

    private int _totalCount;
    public int TotalCount
    {
      get => _totalCount;
      set => SetValue(ref _totalCount, value);
    }

    private TItem _selectedItem;
    public TItem SelectedItem
    {
      get => _selectedItem;
      set
      {
        if (_selectedItem != value)
        {
          _selectedItem = value;
          OnPropertyChanged(nameof(SelectedItem));
        }
      }
    }

    private ICommand _clearItemsSourceCommand;
    public ICommand ClearItemsSourceCommand
    {
      get => _clearItemsSourceCommand;
      set
      {
        if (_clearItemsSourceCommand != value)
        {
          _clearItemsSourceCommand = value;
          OnPropertyChanged(nameof(ClearItemsSourceCommand));
        }
      }
    }
    
    public ICommand ItemTappedCommand { get; set; }

    public ICommand LoadMoreSearchResultsCommand { get; set; }

    public ICommand RefreshSearchResultsCommand { get; set; }

    public ICommand LoadSearchResultsCommand { get; set; }
    
    protected virtual int Take { get; set; } = 15;
    
    public DetailedPagerInfo Pager { get; set; } = new DetailedPagerInfo();
    private IMasterDetailListService<TItem> _listService;
    private readonly IDeviceHelper _deviceHelper;
    
    public BaseMasterListViewModel(
      IMasterDetailListService<TItem> listService,
      IDeviceHelper deviceHelper)
    {
      _listService = listService;
      _deviceHelper = deviceHelper;
      ItemsSource.CollectionChanged += ItemSourceChanged;
    }
    
    /// <summary>
    /// Clears the groups before the flat list; HasItems goes false at once whatever the change
    /// handler does.
    /// </summary>
    protected void ClearItemsSource()
    {
      GroupedItemsSource.Clear();
      ItemsSource.Clear();
      HasItems = false;
    }

    /// <summary>
    /// Same as a fresh load with counts: the list is cleared and page one is fetched.
    /// </summary>
    protected virtual async Task ReloadSearchResults()
    {
      await LoadSearchResults(true);
    }
    
    protected override void SetCommands()
    {
      base.SetCommands();
      
      ClearItemsSourceCommand = new Command(ClearItemsSource);

      // The parameter asks for a total count; null means false, and a value that is not a bool
      // makes the cast throw.
      LoadSearchResultsCommand = new Command<object>(async getCount => {
        bool count = getCount != null && (bool) getCount;
        await LoadSearchResults(count);
      });

      // Pull-to-refresh: reloads from the start with counts while the refresh indicator is on.
      RefreshSearchResultsCommand = new Command(async () =>
      {
        IsRefreshingItemsSource = true;
        await LoadSearchResults(true);
        IsRefreshingItemsSource = false;
      });

      LoadMoreSearchResultsCommand = new Command(async () =>
      {
        // Stops once everything is loaded, e.g. 30 items of TotalCount 30.
        if ((ItemsSource?.Count) >= TotalCount) return;
        IsLoadingMoreItems = true;
        await LoadSearchResults(isLoadingMore: true);
        IsLoadingMoreItems = false;
      });

      ItemTappedCommand = new Command(ItemTapped);
    }
    
    protected virtual void ItemTapped()
    {
      _deviceHelper.DismissKeyboard();
      ToggleMasterDetail();
    }
    
    protected override async Task Initialize()
    {
      // Loads the first page only if nothing marked the model as initialised and the list is still
      // empty.
      if (!DidInit && !ItemsSource.Any()) await LoadSearchResults(true);
      await base.Initialize();
    }
    
    /// <summary>
    /// Mirrors only the first entry of NewItems or OldItems into the groups; other actions, such as
    /// Reset, change no group, but HasItems is still refreshed.
    /// </summary>
    protected virtual void ItemSourceChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
      switch (args.Action)
      {
        case Add:
          AppendGroupedItem((TItem) args.NewItems[0]);
          break;
        case Remove:
          RemoveGroupedItem((TItem) args.OldItems[0]);
          break;
      }
      CheckHasItems();
    }

    /// <summary>
    /// Removes the item from the first group that holds it by Equals; a group left empty stays in
    /// place.
    /// </summary>
    private void RemoveGroupedItem(TItem item)
    {
      foreach (var group in GroupedItemsSource)
      {
        if (!group.Any(x => x.Equals(item))) continue;
        group.Remove(item);
        return;
      }
    }

    /// <summary>
    /// Groups appear in the order their titles are first seen, and items keep their arrival order
    /// within a group.
    /// </summary>
    private void AppendGroupedItem(TItem item)
    {
      var title = GroupedKey(item);
      var group = GroupedItemsSource.FirstOrDefault(x => x.Key == title);
      if (group == null)
      {
        GroupedItemsSource.Add(new Grouping<string, TItem>(title,
          new List<TItem> { item }));
        return;
      }
      group.Add(item);
    }
    
    protected bool CheckIsBusy()
    {
      return GroupedItemsSource.IsBusy || ItemsSource.IsBusy || IsBusy;
    }
    
    protected virtual void CheckHasItems()
    {
      HasItems = ItemsSource.Any();
    }
    
    /// <summary>
    /// Unless loading more, the list is cleared first, so Skip becomes 0; otherwise Skip is the
    /// loaded count, e.g. 15 with Take 15 fetches items 16–30. TotalCount is replaced only when
    /// counts were asked for. An empty page returns early and leaves the list as it is.
    /// </summary>
    protected virtual async Task LoadSearchResults(bool getCount = false, bool isLoadingMore = false)
    {
      if (ItemsSource == null || CheckIsBusy()) return;
      
      IsBusy = true;
      
      try
      {
        if(!isLoadingMore) ClearItemsSource();
        
        Pager.Skip = ItemsSource.Count;
        Pager.Take = Take;
        Pager.GetCounts = getCount;
        
        var results = await _listService?.GetMasterDetailItemsListAsync(Pager);
        
        if (results == null || results.Items == null || !results.Items.Any())
        {
          IsBusy = false;
          return;
        }
        
        if(getCount) TotalCount = results.TotalCount;
        ItemsSource?.AddRange(results.Items);
        CheckHasItems();
      }
      catch (Exception e)
      {
        AppCenterHelper.TrackError(e);
      }

      IsBusy = false;
    }
  }
}
