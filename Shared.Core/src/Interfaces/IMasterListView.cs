namespace Shared.Core.Interfaces
{
    /// <summary>
    /// A master view that shows a list; covariant like the navigation views it extends.
    /// </summary>
    public interface IMasterListView<out TViewModel> : IMasterView<TViewModel>
        where TViewModel : class
    {
    }
}
