/*
 * Makes the carousel's page loads go through a search service, with paging and filter carried in a
 * bound SearchModel rather than the base Pager. Position handling, busy guarding and the load-more
 * trigger are all inherited; only how a page is fetched changes.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models.Common;
using Shared.Core.Models.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using Shared.Core.Helpers;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
  public class BaseDetailSearchableCarouselViewModel<TItem, TFilter> : BaseDetailCarouselViewModel<TItem>, IDetailSearchableCarouselViewModel
  where TItem : class, IKeyedModel
  where TFilter : class
  {
    /// <summary>
    /// Holds the same service passed to the base, typed for searching.
    /// </summary>
    private readonly IMasterDetailSearchListService<TItem, TFilter> _listService;
    
    public SearchModel<TItem, TFilter> SearchModel
    {
      get => (SearchModel<TItem, TFilter>)GetValue(SearchModelProperty);
      set => SetValue(SearchModelProperty, value);
    }
    
    public static readonly BindableProperty SearchModelProperty = 
      BindableProperty.Create(nameof(SearchModel), 
        typeof(SearchModel<TItem, TFilter>), 
        typeof(BaseDetailSearchableCarouselViewModel<TItem, TFilter>));
    
    public BaseDetailSearchableCarouselViewModel(IMasterDetailSearchListService<TItem, TFilter> listService) : base(listService)
    {
      _listService = listService;
    }
    
    /// <summary>
    /// Same flow as the base load, but no load happens until a SearchModel is bound. Skip and Take
    /// go on SearchModel.PagerInfo, so 15 loaded items ask for items from 15 on. The search service
    /// receives the whole model, filter included. An empty page leaves the list untouched.
    /// </summary>
    protected override async Task LoadSearchResults(bool isLoadingMore = false)
    {
      if (ItemsSource == null || CheckIsBusy() || SearchModel == null) return;
      
      IsBusy = true;
      
      try
      {
        SearchModel.PagerInfo.Skip = ItemsSource.Count;
        SearchModel.PagerInfo.Take = Take;

        var results = await _listService?.SearchMasterDetailItemsListAsync(SearchModel);
        
        if (results?.Items == null || !results.Items.Any())
        {
          IsBusy = false;
          return;
        }
        
        ItemsSource?.AddRange(results.Items);
        
        // Re-points Position at the selected item, or at the first item when the selection is
        // missing.
        var index = ItemsSource.IndexOf(SelectedItem);
        Position = index > -1 ? index : 0;
      }
      catch (System.Exception e)
      {
        AppCenterHelper.TrackError(e);
      }

      IsBusy = false;
    }
  }
}
