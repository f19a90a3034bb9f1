/*
 * Service contract for check deposits, deposit items and item images, combined with events from a
 * check-image capture session. Deposits, items and images each have create, edit, delete and get
 * calls. Deposits also add approve, reject and complete. Change calls come in two overloads: one
 * takes only the argument, and the other adds a displayToast flag and an optional callback that
 * receives the result. Capture progress is reported through ImageCaptured, Cancelled and
 * Completed, and ReloadInstance rebuilds the capture object for a chosen image face.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Models.Enums;  // For ImageFace  
using Shared.Core.Models.Common; // For SearchModel  
using Shared.Core.Services;      // For CheckImageCapturedEventArgs  

namespace Shared.Core.Interfaces
{
    public interface ICheckDepositService : IMasterDetailSearchListService<CheckDeposit, CheckDepositFilter>
    {
        bool IsLegacy { get; }

        /// <summary>
        /// Instance is typed as object, so callers must cast it to the concrete type they expect.
        /// </summary>
        object Instance { get; }

        /// <summary>
        /// face defaults to ImageFace.Front when omitted, and the result is returned as a plain
        /// object like Instance.
        /// </summary>
        object ReloadInstance(ImageFace face = ImageFace.Front);

        /// <summary>
        /// ImageCaptured handlers receive CheckImageCapturedEventArgs, while Cancelled and
        /// Completed carry plain EventArgs.
        /// </summary>
        event EventHandler<CheckImageCapturedEventArgs> ImageCaptured;

        event EventHandler<EventArgs> Cancelled;

        event EventHandler<EventArgs> Completed;

        void NavigateBack();

        int Rotate { get; }

        /// <summary>
        /// Initial data takes the same search model type that SearchItemsListAsync uses.
        /// </summary>
        Task<CheckDepositInitialData> GetInitialDataAsync(SearchModel<CheckDeposit, CheckDepositFilter> model);

        Task<Pager<CheckDeposit>> GetItemsListAsync(DetailedPagerInfo pager);

        Task<Pager<CheckDeposit>> SearchItemsListAsync(SearchModel<CheckDeposit, CheckDepositFilter> model);

        Task<CheckDeposit> CreateDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null);

        Task<CheckDeposit> CreateDepositAsync(CheckDeposit item);

        Task<CheckDeposit> EditDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null);

        Task<CheckDeposit> EditDepositAsync(CheckDeposit item);

        Task<CheckDeposit> DeleteDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null);

        Task<CheckDeposit> DeleteDepositAsync(CheckDeposit item);

        Task<CheckDepositItem> CreateDepositItemAsync(CheckDepositItem item, bool displayToast, Action<CheckDepositItem> callback = null);

        Task<CheckDepositItem> CreateDepositItemAsync(CheckDepositItem item);

        Task<CheckDepositItem> EditDepositItemAsync(CheckDepositItem item, bool displayToast, Action<CheckDepositItem> callback = null);

        Task<CheckDepositItem> EditDepositItemAsync(CheckDepositItem item);

        Task<CheckDepositItem> DeleteDepositItemAsync(CheckDepositItem item, bool displayToast, Action<CheckDepositItem> callback = null);

        Task<CheckDepositItem> DeleteDepositItemAsync(CheckDepositItem item);

        Task<CheckDeposit> GetDepositAsync(CheckDeposit item);

        Task<CheckDeposit> GetDepositAsync(string key);

        Task<CheckDeposit> ApproveDepositAsync(CheckDeposit item);

        Task<CheckDeposit> ApproveDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null);

        /// <summary>
        /// Both item lookups take a getImageData flag, which GetDepositAsync does not take.
        /// </summary>
        Task<CheckDepositItem> GetDepositItemAsync(CheckDepositItem item, bool getImageData);

        Task<CheckDepositItem> GetDepositItemAsync(string key, bool getImageData);

        Task<ItemImage> EditImageAsync(ItemImage item, bool displayToast, Action<ItemImage> callback = null);

        Task<ItemImage> EditImageAsync(ItemImage item);

        Task<ItemImage> CreateImageAsync(ItemImage item, bool displayToast, Action<ItemImage> callback = null);

        Task<ItemImage> CreateImageAsync(ItemImage item);

        /// <summary>
        /// approve is a required plain flag on both CompleteDepositAsync forms and is separate from
        /// the ApproveDepositAsync calls.
        /// </summary>
        Task<CheckDeposit> CompleteDepositAsync(CheckDeposit item, bool approve);

        Task<CheckDeposit> CompleteDepositAsync(CheckDeposit item, bool approve, bool displayToast, Action<CheckDeposit> callback = null);

        Task<CheckDeposit> RejectDepositAsync(CheckDeposit item);

        Task<CheckDeposit> RejectDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null);

        /// <summary>
        /// Image lookup accepts either an ItemImage or its string key, in the same way as deposit
        /// lookup.
        /// </summary>
        Task<ItemImage> GetDepositImageAsync(ItemImage image);

        Task<ItemImage> GetDepositImageAsync(string key);
    }
}
