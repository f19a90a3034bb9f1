/*
 * Wraps the check deposit REST endpoints for deposits, their items and item images, plus the
 * deposit list and search calls. Each call builds a URL from a Urls template, usually filled with
 * the target's Key, sends it through the inherited Session and returns Item2 of the response
 * tuple. Methods taking displayToast pass the response, a success text, a failure text and the
 * callback to the base DisplayToast. Their short overloads send false and no callback. The events,
 * their protected raisers and the virtual members are hooks that derived classes can raise or
 * override; this class only declares them.
 */
using System;
using System.Threading.Tasks;
using Shared.Core.Common;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;

namespace Shared.Core.Services {
    public class CheckDepositService : BaseService<CheckDeposit>, ICheckDepositService, IMasterDetailSearchListService<CheckDeposit, CheckDepositFilter>, IMasterDetailListService<CheckDeposit> {
        /// <summary>
        /// Held here so CreateDepositAsync can call ReviewApp(false) after a successful create.
        /// </summary>
        readonly ILayoutManager _layoutManager;

        /// <summary>
        /// Virtual defaults for derived classes: no instance, legacy mode on, zero rotation.
        /// </summary>
        public virtual object Instance => null;
        public virtual bool IsLegacy => true;
        public virtual int Rotate => 0;

        public event EventHandler<CheckImageCapturedEventArgs> ImageCaptured;
        /// <summary>
        /// Raises ImageCaptured with this service as sender; the sender argument is ignored, and
        /// with no subscribers nothing happens.
        /// </summary>
        protected void OnImageCaptured(object sender, CheckImageCapturedEventArgs e) => ImageCaptured?.Invoke(this, e);

        public event EventHandler<EventArgs> Cancelled;
        /// <summary>
        /// Same pattern as OnImageCaptured: subscribers always receive this service as the sender.
        /// </summary>
        protected void OnCancelled(object sender, EventArgs e) => Cancelled?.Invoke(this, e);

        public event EventHandler<EventArgs> Completed;
        protected void OnCompleted(object sender, EventArgs e) => Completed?.Invoke(this, e);

        /// <summary>
        /// The layout manager goes both to the base constructor and into _layoutManager.
        /// </summary>
        public CheckDepositService(ISession session, ILayoutManager layoutManager) : base(session, layoutManager) => _layoutManager = layoutManager;

        /// <summary>
        /// No-op and null-returning virtual hooks; ReloadInstance defaults to the front face and
        /// returns null in this class.
        /// </summary>
        public virtual void NavigateBack() { }
        public virtual object ReloadInstance(ImageFace face = ImageFace.Front) => null;

        #region CheckDeposit
        /// <summary>
        /// POSTs the deposit as the body to the create URL and returns Item2 of the response, not
        /// the item that was passed in.
        /// </summary>
        public async Task<CheckDeposit> CreateDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null) {
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(Urls.CheckDepositCreate, HttpMethod.Post, item);
            // The noun "deposit" fills the placeholder in the shared success and failure strings;
            // the item and image methods pass "item" and "image" instead.
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemCreatedSuccess, "deposit"), string.Format(CheckDepositStrings.ItemCreatedFail, "deposit"), callback);
            // Only the create path calls ReviewApp, and only when Item1 reports no error; it runs
            // whether or not a toast was shown.
            if (!response.Item1.HasError)
                _layoutManager.ReviewApp(false);
            return response.Item2;
        }

        /// <summary>
        /// Short overloads like this one pass displayToast false and no callback, so the caller
        /// only gets the returned task.
        /// </summary>
        public Task<CheckDeposit> CreateDepositAsync(CheckDeposit item)
            => CreateDepositAsync(item, false);

        public async Task<CheckDeposit> EditDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null) {
            // With item?.Key a null item still sends a request: string.Format writes a null
            // argument as an empty string, so the key part of the URL is blank. The item itself is
            // the PUT body.
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(string.Format(Urls.CheckDepositEdit, item?.Key), HttpMethod.Put, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemEditedSuccess, "deposit"), string.Format(CheckDepositStrings.ItemEditedFail, "deposit"), callback);
            return response.Item2;
        }

        public Task<CheckDeposit> ApproveDepositAsync(CheckDeposit item)
            => ApproveDepositAsync(item, false);

        public async Task<CheckDeposit> ApproveDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null) {
            // Approve puts only the key in the URL; unlike create and edit, no body is sent.
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(string.Format(Urls.CheckDepositApprove, item?.Key), HttpMethod.Post);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemApprovedSuccess, "deposit"), string.Format(CheckDepositStrings.ItemApprovedFail, "deposit"), callback);
            return response.Item2;
        }

        public Task<CheckDeposit> CompleteDepositAsync(CheckDeposit item, bool approve)
            => CompleteDepositAsync(item, approve, false);

        public async Task<CheckDeposit> CompleteDepositAsync(CheckDeposit item, bool approve, bool displayToast, Action<CheckDeposit> callback = null) {
            // bool.ToString yields "True" or "False", so approve set to true fills the second
            // placeholder with True.
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(string.Format(Urls.CheckDepositComplete, item?.Key, approve.ToString()), HttpMethod.Post);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemCompletedSuccess, "deposit"), string.Format(CheckDepositStrings.ItemCompletedFail, "deposit"), callback);
            return response.Item2;
        }

        public Task<CheckDeposit> RejectDepositAsync(CheckDeposit item)
            => RejectDepositAsync(item, false);

        public async Task<CheckDeposit> RejectDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null) {
            // Reject mirrors approve: a POST with the key in the URL and no body.
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(string.Format(Urls.CheckDepositReject, item?.Key), HttpMethod.Post);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemRejectedSuccess, "deposit"), string.Format(CheckDepositStrings.ItemRejectedFail, "deposit"), callback);
            return response.Item2;
        }

        public Task<CheckDeposit> GetDepositAsync(CheckDeposit item)
            => GetDepositAsync(item?.Key);

        /// <summary>
        /// Plain GET by key with no toast or callback; the CheckDeposit overload above forwards
        /// item?.Key here.
        /// </summary>
        public async Task<CheckDeposit> GetDepositAsync(string key) {
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(string.Format(Urls.CheckDepositGetDeposit, key), HttpMethod.Get);
            return response.Item2;
        }

        public Task<CheckDeposit> EditDepositAsync(CheckDeposit item)
            => EditDepositAsync(item, false);

        public async Task<CheckDeposit> DeleteDepositAsync(CheckDeposit item, bool displayToast, Action<CheckDeposit> callback = null) {
            // The deposit is sent as the body of the DELETE as well as keyed in the URL.
            var response = await Session.SendRestApiRequestAsync<CheckDeposit>(string.Format(Urls.CheckDepositDelete, item?.Key), HttpMethod.Delete, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemDeletedSuccess, "deposit"), string.Format(CheckDepositStrings.ItemDeletedFail, "deposit"), callback);
            return response.Item2;
        }

        public Task<CheckDeposit> DeleteDepositAsync(CheckDeposit item)
            => DeleteDepositAsync(item, false);
        #endregion

        #region CheckDepositItem
        /// <summary>
        /// Items and images follow the same create and edit pattern as deposits, with "item" or
        /// "image" in the toast text.
        /// </summary>
        public async Task<CheckDepositItem> CreateDepositItemAsync(CheckDepositItem item, bool displayToast, Action<CheckDepositItem> callback = null) {
            var response = await Session.SendRestApiRequestAsync<CheckDepositItem>(Urls.CheckDepositItemCreate, HttpMethod.Post, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemCreatedSuccess, "item"), string.Format(CheckDepositStrings.ItemCreatedFail, "item"), callback);
            return response.Item2;
        }

        public Task<CheckDepositItem> CreateDepositItemAsync(CheckDepositItem item)
            => CreateDepositItemAsync(item, false);

        public Task<CheckDepositItem> GetDepositItemAsync(CheckDepositItem item, bool getImageData)
            => GetDepositItemAsync(item?.Key, getImageData);

        public async Task<CheckDepositItem> GetDepositItemAsync(string key, bool getImageData) {
            // getImageData is formatted as True or False, so key "abc" with true fills the two
            // placeholders with abc and True.
            var response = await Session.SendRestApiRequestAsync<CheckDepositItem>(string.Format(Urls.CheckDepositGetItem, key, getImageData.ToString()), HttpMethod.Get);
            return response.Item2;
        }

        public async Task<CheckDepositItem> EditDepositItemAsync(CheckDepositItem item, bool displayToast, Action<CheckDepositItem> callback = null) {
            var response = await Session.SendRestApiRequestAsync<CheckDepositItem>(string.Format(Urls.CheckDepositItemEdit, item?.Key), HttpMethod.Put, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemEditedSuccess, "item"), string.Format(CheckDepositStrings.ItemEditedFail, "item"), callback);
            return response.Item2;
        }

        public Task<CheckDepositItem> EditDepositItemAsync(CheckDepositItem item)
            => EditDepositItemAsync(item, false);
        #endregion

        #region ItemImage
        public async Task<ItemImage> CreateImageAsync(ItemImage item, bool displayToast, Action<ItemImage> callback = null) {
            var response = await Session.SendRestApiRequestAsync<ItemImage>(Urls.CheckDepositImageCreate, HttpMethod.Post, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemCreatedSuccess, "image"), string.Format(CheckDepositStrings.ItemCreatedFail, "image"), callback);
            return response.Item2;
        }

        public Task<ItemImage> CreateImageAsync(ItemImage item)
            => CreateImageAsync(item, false);

        public async Task<ItemImage> EditImageAsync(ItemImage item, bool displayToast, Action<ItemImage> callback = null) {
            var response = await Session.SendRestApiRequestAsync<ItemImage>(string.Format(Urls.CheckDepositImageEdit, item?.Key), HttpMethod.Put, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemEditedSuccess, "image"), string.Format(CheckDepositStrings.ItemEditedFail, "image"), callback);
            return response.Item2;
        }

        public Task<ItemImage> EditImageAsync(ItemImage item)
            => EditImageAsync(item, false);
        #endregion

        /// <summary>
        /// Deleting an item, like deleting a deposit, sends the item as the DELETE body and keys
        /// the URL with item?.Key.
        /// </summary>
        public async Task<CheckDepositItem> DeleteDepositItemAsync(CheckDepositItem item, bool displayToast, Action<CheckDepositItem> callback = null) {
            var response = await Session.SendRestApiRequestAsync<CheckDepositItem>(string.Format(Urls.CheckDepositItemDelete, item?.Key), HttpMethod.Delete, item);
            if (displayToast) 
                DisplayToast(response, string.Format(CheckDepositStrings.ItemDeletedSuccess, "item"), string.Format(CheckDepositStrings.ItemDeletedFail, "item"), callback);
            return response.Item2;
        }

        public Task<CheckDepositItem> DeleteDepositItemAsync(CheckDepositItem item) 
            => DeleteDepositItemAsync(item, false);

        /// <summary>
        /// Posts the search model as the body and returns the initial data object from Item2.
        /// </summary>
        public async Task<CheckDepositInitialData> GetInitialDataAsync(Models.Common.SearchModel<CheckDeposit, CheckDepositFilter> model) {
            var response = await Session.SendRestApiRequestAsync<CheckDepositInitialData>(Urls.CheckDepositInitialData, HttpMethod.Post, model);
            return response.Item2;
        }

        public async Task<Models.Common.Pager<CheckDeposit>> GetItemsListAsync(Models.Common.DetailedPagerInfo pager) {
            // Appends "?" and pager.ToQueryString() to the list URL, then GETs it; if
            // ToQueryString returned page=2, the request goes to the list URL followed by ?page=2.
            var response = await Session.SendRestApiRequestAsync<Models.Common.Pager<CheckDeposit>>(string.Format(Urls.CheckDepositList + "?{0}", pager.ToQueryString()), HttpMethod.Get);
            return response.Item2;
        }

        public async Task<Models.Common.Pager<CheckDeposit>> SearchItemsListAsync(
                                                            Models.Common.SearchModel<CheckDeposit, CheckDepositFilter> model) {
            // Search uses a POST with the model as body, unlike the GET with a query string used
            // by GetItemsListAsync.
            var response = await Session.SendRestApiRequestAsync<Models.Common.Pager<CheckDeposit>>(Urls.CheckDepositListSearch, HttpMethod.Post, model);
            return response.Item2;
        }

        /// <summary>
        /// The master-detail interface methods forward unchanged to SearchItemsListAsync and
        /// GetItemsListAsync.
        /// </summary>
        public Task<Models.Common.Pager<CheckDeposit>> SearchMasterDetailItemsListAsync(Models.Common.SearchModel<CheckDeposit, CheckDepositFilter> model)
            => SearchItemsListAsync(model);

        public Task<Models.Common.Pager<CheckDeposit>> GetMasterDetailItemsListAsync(Models.Common.DetailedPagerInfo pager) 
            => GetItemsListAsync(pager);

        /// <summary>
        /// Reads image.Key directly, so a null image throws NullReferenceException here instead of
        /// sending a request with a blank key.
        /// </summary>
        public Task<ItemImage> GetDepositImageAsync(ItemImage image) 
            => GetDepositImageAsync(image.Key);

        public async Task<ItemImage> GetDepositImageAsync(string key) {
            var response = await Session.SendRestApiRequestAsync<ItemImage>(string.Format(Urls.CheckDepositGetImage, key), HttpMethod.Get);
            return response.Item2;
        }
    }
}
