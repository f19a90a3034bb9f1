/*
 * Adds filtering to the master list: a bound filter goes into SearchModel, and every load goes
 * through the search service with the model's paging. Which "empty" flag is shown depends on
 * whether filters are on: HasFiltered for no matches, HasUnfiltered for no data at all. A filter
 * change that arrives during a load is not lost; it is marked pending and run once the current
 * load ends.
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

namespace Shared.Core.ViewModels
{
  public class BaseMasterSearchableListViewModel<TItem, TFilter> : BaseMasterListViewModel<TItem>, IMasterSearchableListViewModel 
    where TItem : class, IKeyedModel
    where TFilter : class
  {
    /// <summary>
    /// True while a non-cleared filter is in force; CheckHasItems uses it to pick which empty flag
    /// may go false.
    /// </summary>
    private bool _filtersApplied;
    /// <summary>
    /// Set when filters change during a load; RunPendingReload clears it and reloads.
    /// </summary>
    private bool _reloadPending;

    public ICommand FiltersUpdatedCommand { get; set; }
    
    private TFilter _searchFilter;
    public TFilter SearchFilter
    {
      get => _searchFilter;
      set
      {
        if (_searchFilter != value)
        {
          _searchFilter = value;
          // Writes through to SearchModel, which must not be null when this is set.
          SearchModel.Filter = _searchFilter;
          OnPropertyChanged(nameof(SearchFilter));
        }
      }
    }

    private bool _hasFiltered = true;
    public bool HasFiltered
    {
      get => _hasFiltered;
      set => SetValue(ref _hasFiltered, value);
    }

    private bool _hasUnfiltered = true;
    public bool HasUnfiltered
    {
      get => _hasUnfiltered;
      set => SetValue(ref _hasUnfiltered, value);
    }
    
    public SearchModel<TItem, TFilter> SearchModel { get; set; } = new SearchModel<TItem, TFilter>();
    private readonly IMasterDetailSearchListService<TItem, TFilter> _listService;

    public BaseMasterSearchableListViewModel(
      IMasterDetailSearchListService<TItem, TFilter> listService, 
      IDeviceHelper deviceHelper) : base(listService, deviceHelper)
    {
      _listService = listService;
    }
    
    protected override void SetCommands()
    {
      base.SetCommands();
      FiltersUpdatedCommand = new Command<TFilter>(async filters => 
        await SearchFiltersUpdated(filters));
    }
    
    protected override async Task Initialize()
    {
      // Marking the model initialised before the base runs makes the base skip its automatic first
      // load.
      DidInit = true;
      await base.Initialize();
    }
    
    /// <summary>
    /// Stores the filter and reloads from page one with counts. While a load is running, that
    /// LoadSearchResults call returns at once, so the flag set here makes the running load reload
    /// again when it ends.
    /// </summary>
    protected virtual async Task SearchFiltersUpdated(TFilter filters, bool isCleared = false)
    {
      _filtersApplied = true;
      SearchModel.Filter = filters;
      if (isCleared)
      {
        _filtersApplied = false;
      }
      if (IsBusy) _reloadPending = true;
      await LoadSearchResults(true);
    }
    
    /// <summary>
    /// At most one empty flag is false: with filters on, HasUnfiltered stays true and HasFiltered
    /// shows whether anything matched; with none, the reverse.
    /// </summary>
    protected override void CheckHasItems()
    {
      base.CheckHasItems();
      if (_filtersApplied)
      {
        HasUnfiltered = true;
        HasFiltered = ItemsSource.Any();
      }
      else
      {
        HasFiltered = true;
        HasUnfiltered = ItemsSource.Any();
      }
    }

    /// <summary>
    /// Unlike the base, an empty page still reaches CheckHasItems, so the empty state appears; only
    /// a null result or null Items returns early. A pending reload runs after every exit, including
    /// after a caught exception.
    /// </summary>
    protected override async Task LoadSearchResults(bool getCount = false, bool isLoadingMore = false)
    {
      if (ItemsSource == null || CheckIsBusy() || SearchModel == null) return;
      
      IsBusy = true;
      
      try
      {
        if(!isLoadingMore) ClearItemsSource();

        // IsBusy is true here, so both flags are set true and no empty state shows while results
        // are loading.
        HasUnfiltered = IsBusy;
        
        HasFiltered = IsBusy;
        
        SearchModel.PagerInfo.Skip = ItemsSource.Count;
        SearchModel.PagerInfo.Take = Take;
        SearchModel.PagerInfo.GetCounts = getCount;
        
        var results = await _listService?.SearchMasterDetailItemsListAsync(SearchModel);
        
        if (results == null || results.Items == null)
        {
          IsBusy = false;
          await RunPendingReload();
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
      await RunPendingReload();
    }

    /// <summary>
    /// The flag is cleared before the reload, so that reload does not set off another one unless
    /// filters change again.
    /// </summary>
    private async Task RunPendingReload()
    {
      if (!_reloadPending) return;
      _reloadPending = false;
      await LoadSearchResults(true);
    }
  }
}
