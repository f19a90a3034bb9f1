using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Interface to represent any view that exposes a direct Content property
    /// that can be re-assigned when paired appropriately with a view model.
    /// </summary>
    public interface IInternalView
    {
        /// <summary>
        /// Swapping this content replaces what the view shows.
        /// </summary>
        View Content { get; set; }
    }
}
