using System.Windows.Input;
using Shared.Core.Helpers;
using Shared.Core.Models.Common;

namespace Shared.Core.Interfaces
{
    public interface IMasterListViewModel : IMasterViewModel
    {
    }

    public interface IMasterSearchableListViewModel : IMasterListViewModel
    {
    }

    public interface IDetailCarouselViewModel : IDetailViewModel
    {
    }

    public interface IDetailSearchableCarouselViewModel : IDetailCarouselViewModel
    {
    }

    /// <summary>
    /// The properties of a list view model that the detail carousel binds to by name.
    /// </summary>
    public interface IMasterListViewServices<TItem> : IMasterListViewModel
        where TItem : class
    {
        SynchronizedObservableCollection<TItem> ItemsSource { get; set; }
        int TotalCount { get; set; }
        TItem SelectedItem { get; set; }
        DetailedPagerInfo Pager { get; set; }
        ICommand ClearItemsSourceCommand { get; set; }
    }

    /// <summary>
    /// Adds the search model a searchable list shares with its detail carousel.
    /// </summary>
    public interface ISearchableListViewServices<TItem, TFilter> : IMasterListViewServices<TItem>, IMasterSearchableListViewModel
        where TItem : class
        where TFilter : class
    {
        SearchModel<TItem, TFilter> SearchModel { get; set; }
    }
}
