/*
 * Holds a carousel of check deposits and fetches each deposit's full details only when it is first
 * positioned, merging them into the existing object. A fetch runs on the main thread, and
 * `_loadingItemKey` ensures only the most recent request updates the deposit, the spinner and
 * `IsBusy`. Commands open modal add/edit views or call the service to reject, complete, approve or
 * delete. Their results come back through the `ActionCallback` overloads. Those overloads add or
 * remove deposits, adjust `TotalCount` against the active status filter, and recompute per-deposit
 * totals or reload the deposit.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;
using Shared.Core.Services;
using Shared.Core.Views;
using Xamarin.Forms;

#endregion

namespace Shared.Core.ViewModels
{
    public class CheckDepositItemsDetailViewModel : BaseDetailSearchableCarouselViewModel<CheckDeposit, CheckDepositFilter>
    {
        public static readonly BindableProperty RemainingCountProperty = BindableProperty.Create(
            "RemainingCount",
            typeof(int),
            typeof(CheckDepositItemsDetailViewModel),
            0,
            BindingMode.OneWay);

        public static readonly BindableProperty StatusProperty = BindableProperty.Create(
            "Status",
            typeof(AchPosPayStatus),
            typeof(CheckDepositItemsDetailViewModel),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// Must be set before `CompleteCheckDepositCommand` runs, because its `DepositPermissions`
        /// are read there without a null check; it is also handed to the deposit add/edit form.
        /// </summary>
        public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(
            "InitialData",
            typeof(CheckDepositInitialData),
            typeof(CheckDepositItemsDetailViewModel),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// True while a forced reload is in flight, so repeated reload requests are ignored until
        /// its callback clears it.
        /// </summary>
        private bool _isRefreshingItem;
        /// <summary>
        /// Key of the deposit whose details are being fetched, or null when none is. A fetch
        /// applies its result only while this still matches, so a later selection supersedes an
        /// earlier one.
        /// </summary>
        private string _loadingItemKey;
        private readonly ICheckDepositService _checkDepositService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Item opened for editing, remembered so the completion handler can pass it as the old
        /// item.
        /// </summary>
        private CheckDepositItem _selectedCheckDepositItem;

        public int RemainingCount
        {
            get {return (int) GetValue(RemainingCountProperty); }
            set {SetValue(RemainingCountProperty, value); }
        }

        public AchPosPayStatus Status
        {
            get {return (AchPosPayStatus) GetValue(StatusProperty); }
            set {SetValue(StatusProperty, value); }
        }

        public CheckDepositInitialData InitialData
        {
            get {return (CheckDepositInitialData) GetValue(InitialDataProperty); }
            set {SetValue(InitialDataProperty, value); }
        }

        public bool IsRefreshingItem
        {
            get {return _isRefreshingItem;}
            set {SetValue(ref _isRefreshingItem, value); }
        }

        public ICommand CheckDepositItemSearchedCommand {get; set; }
        public ICommand ApproveCheckDepositCommand {get; set; }
        public ICommand EditCheckDepositItemCommand { get; set; }
        public ICommand EditCheckDepositCommand { get; set; }
        public ICommand CompleteCheckDepositCommand { get; set; }
        public ICommand RejectCheckDepositCommand { get; set; }
        public ICommand AddCheckDepositCommand { get; set; }
        public ICommand AddCheckDepositItemCommand { get; set; }
        public ICommand DeleteCheckDepositItemCommand { get; set; }
        public ICommand DeleteCheckDepositCommand { get; set; }
        public ICommand RefreshCheckDepositItemsSource { get; set; }
        public ICommand ReloadSelectedItemContextCommand { get; set; }
        protected override int Take { get; set; } = 50;

        public CheckDepositItemsDetailViewModel(ICheckDepositService checkDepositService, IDialogService dialogService)
            : base(checkDepositService)
        {
            DidInit = false;

            _checkDepositService = checkDepositService;
            _dialogService = dialogService;
        }

        /// <summary>
        /// Fetches the full deposit and copies it into `item` in place; `item` must be non-null
        /// because its `Key` is read before any check. If the same key is already loading, the
        /// callback runs at once with the unloaded item and no second request starts. Otherwise the
        /// work is posted to the main thread, so the property changes happen there. The `finally`
        /// block runs the callback after success, failure or a stale result alike.
        /// </summary>
        private void InternalLoadSelectedItemContext(CheckDeposit item,
            Action<CheckDeposit> callback = null)
        {
            if (_loadingItemKey == item.Key)
            {
                callback?.Invoke(item);
                return;
            }

            _loadingItemKey = item.Key;

            IsBusy = true;

            Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        var loadedDeposit = await _checkDepositService.GetDepositAsync(item?.Key);

                        // Another deposit's load began while this one awaited; drop the result and
                        // leave the spinner and `IsBusy` to that newer load.
                        if (_loadingItemKey != item.Key)
                            return;

                        item?.ApplyFrom(loadedDeposit);

                        // Guarantees a pager exists and copies its items into a new
                        // `ObservableCollection`, using an empty list when none came back, so
                        // later `Add` and `Remove` calls work on an observable list.
                        item.Items = item.Items ?? new Pager<CheckDepositItem>();
                        item.Items.Items = new ObservableCollection<CheckDepositItem>(
                            item?.Items?.Items ?? new System.Collections.Generic.List<CheckDepositItem>());

                        _layoutManager.HideSpinner();

                        // Marks the deposit loaded so `LoadSelectedItemContext` will not fetch it
                        // again until `ActionCallback` clears the flag.
                        item.DetailsLoaded = true;
                        IsBusy = false;
                        _loadingItemKey = null;
                    }
                    catch (Exception)
                    {
                        // Resets state only if this failed load is still the current one.
                        // `DetailsLoaded` stays false, so the next selection retries.
                        if (_loadingItemKey == item.Key)
                        {
                            _layoutManager.HideSpinner();
                            IsBusy = false;
                            _loadingItemKey = null;
                        }
                    }
                    finally
                    {
                        callback?.Invoke(item);
                    }
                });
            });
        }

        /// <summary>
        /// Forces a fresh fetch even for a loaded deposit, without showing the spinner;
        /// `IsRefreshingItem` stays true until the callback, so overlapping reloads are skipped.
        /// </summary>
        private void ReloadSelectedItemContext(CheckDeposit item)
        {
            if (IsRefreshingItem)
                return;

            IsRefreshingItem = true;

            InternalLoadSelectedItemContext(item, (newItem) =>
            {
                IsRefreshingItem = false;
            });
        }

        /// <summary>
        /// Skips null or already-loaded deposits. The spinner is shown only while the page is
        /// showing; otherwise `OnPropertyChanged` shows it once `IsShowing` turns true.
        /// </summary>
        private void LoadSelectedItemContext(CheckDeposit item)
        {
            if (item == null || item.DetailsLoaded)
                return;

            if (IsShowing)
            {
                _layoutManager.ShowSpinner(View as View, true);
            }

            InternalLoadSelectedItemContext(item);
        }

        /// <summary>
        /// Discards any caller-supplied `beforeLoadMore` and gives the base
        /// `LoadSelectedItemContext` instead, so each positioned deposit is loaded lazily.
        /// </summary>
        protected async override Task PositionSelected(
            Action<CheckDeposit> beforeLoadMore = null,
            Action afterLoadMore = null)
        {
            await base.PositionSelected(LoadSelectedItemContext, afterLoadMore);
        }

        private void AddCheckDepositItem(CheckDeposit deposit, CheckDepositItem item)
        {
            deposit?.Items?.Items?.Add(item);
        }

        private void RemoveCheckDepositItem(CheckDeposit deposit, CheckDepositItem item)
        {
            deposit?.Items?.Items?.Remove(item);
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            // The selected deposit is captured before the confirmation await. The service callback
            // then reloads that deposit's details rather than removing the item locally.
            DeleteCheckDepositItemCommand = new Command<CheckDepositItem>(async (CheckDepositItem item) =>
            {
                if (IsBusy)
                    return;

                var deposit = SelectedItem;

                var confirmed = await _dialogService.DisplayAlert(
                    string.Empty,
                    string.Format(CheckDepositStrings.ItemDeleteConfirmation, "item"),
                    "Confirm",
                    "Cancel");

                if (!confirmed) return;

                await _checkDepositService.DeleteDepositItemAsync(item, true, (newItem) =>
                {
                    ActionCallback(deposit, item, newItem);
                });
            });

            // After confirmation, the service callback routes to `ActionCallback`, which removes
            // the deposit when the returned one is flagged `Deleted`.
            DeleteCheckDepositCommand = new Command<CheckDeposit>(async (CheckDeposit item) =>
            {
                if (IsBusy)
                    return;

                var deposit = SelectedItem;

                var confirmed = await _dialogService.DisplayAlert(
                    string.Empty,
                    string.Format(CheckDepositStrings.ItemDeleteConfirmation, "deposit"),
                    "Confirm",
                    "Cancel");

                if (!confirmed) return;

                await _checkDepositService.DeleteDepositAsync(item, true, (newItem) =>
                {
                    ActionCallback(item, newItem);
                });
            });

            AddCheckDepositCommand = new Command(async () =>
            {
                var action = "New deposit";

                // `action` is fixed, so this switch always calls `AddCheckDeposit`.
                switch (action)
                {
                    case "Cancel":
                        break;
                    case "New deposit":
                        AddCheckDeposit();
                        break;
                    default:
                        AddCheckDepositItem(false);
                        break;
                }
            });

            ReloadSelectedItemContextCommand = new Command<CheckDeposit>(
                ReloadSelectedItemContext);

            // Reject, complete and approve follow one pattern. `IsBusy` blocks re-entry and is
            // reset in `finally` even if the service throws. The returned deposit is applied in
            // place, then totals are recomputed for `SelectedItem`, which can differ from `item`.
            RejectCheckDepositCommand = new Command<CheckDeposit>(async (CheckDeposit item) =>
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                try
                {
                    var newItem = await _checkDepositService.RejectDepositAsync(item, true, (callbackDeposit) =>
                    {
                        ActionCallback(item, callbackDeposit);
                    });

                    item?.ApplyFrom(newItem);

                    RefreshCountsAndTotals(SelectedItem);
                }
                finally
                {
                    IsBusy = false;
                }
            });

            CompleteCheckDepositCommand = new Command<CheckDeposit>(async (CheckDeposit item) =>
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                try
                {
                    var newItem = await _checkDepositService.CompleteDepositAsync(
                        item,
                        InitialData.DepositPermissions.HasFlag(CheckDepositPermission.CanApproveDeposit),
                        true,
                        (callbackDeposit) =>
                        {
                            ActionCallback(item, callbackDeposit);
                        });

                    item?.ApplyFrom(newItem);

                    RefreshCountsAndTotals(SelectedItem);
                }
                finally
                {
                    IsBusy = false;
                }
            });

            ApproveCheckDepositCommand = new Command<CheckDeposit>(async (CheckDeposit item) =>
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                try
                {
                    var newItem = await _checkDepositService.ApproveDepositAsync(item, true, (callbackDeposit) =>
                    {
                        ActionCallback(item, callbackDeposit);
                    });

                    item?.ApplyFrom(newItem);

                    RefreshCountsAndTotals(SelectedItem);
                }
                finally
                {
                    IsBusy = false;
                }
            });

            // Edits `SelectedItem`, not the command parameter. The completion handler detaches
            // itself from the form once it fires.
            EditCheckDepositCommand = new Command<CheckDeposit>((CheckDeposit item)=>
            {
                if (IsBusy)
                    return;

                var view = new CheckDepositAddEditView();

                view.ViewModel.SetValue(BaseViewModel.ModeProperty, ActionMode.Edit);
                view.ViewModel.SetValue(CheckDepositAddEditViewModel.CheckDepositProperty, SelectedItem);
                view.ViewModel.SetValue(CheckDepositAddEditViewModel.InitialDataProperty, InitialData);

                view.ViewModel.OnCompleted += OnCheckDepositAddEditCompleted;

                _layoutManager.LoadContentPanel(
                    view,
                    ViewTarget.Modal,
                    AnimationType.Push);
            });

            EditCheckDepositItemCommand = new Command<CheckDepositItem>(
                (CheckDepositItem item) =>
                {
                    if (IsBusy)
                        return;

                    // Kept so `OnCheckDepositItemAddEditCompleted` can report it as the edited
                    // item.
                    _selectedCheckDepositItem = item;

                    var view = new CheckDepositItemAddEditView();

                    view.ViewModel.SetValue(BaseViewModel.ModeProperty, ActionMode.Edit);
                    view.ViewModel.SetValue(CheckDepositItemAddEditViewModel.CheckDepositProperty, SelectedItem);
                    view.ViewModel.SetValue(CheckDepositItemAddEditViewModel.CheckDepositItemProperty, _selectedCheckDepositItem);

                    view.ViewModel.OnCompleted += OnCheckDepositItemAddEditCompleted;

                    _layoutManager.LoadContentPanel(
                        view,
                        ViewTarget.Modal,
                        AnimationType.Push);
                });

            AddCheckDepositItemCommand = new Command(() =>
            {
                AddCheckDepositItem(false);
            });

            OnPropertyChanged(nameof(CheckDepositItemSearchedCommand));
        }

        /// <summary>
        /// Opens the deposit form in `Create` mode with no deposit set; its completion handler then
        /// treats the result as new.
        /// </summary>
        private void AddCheckDeposit()
        {
            if (IsBusy)
                return;

            var view = new CheckDepositAddEditView();

            view.ViewModel.SetValue(BaseViewModel.ModeProperty, ActionMode.Create);
            view.ViewModel.SetValue(CheckDepositAddEditViewModel.InitialDataProperty, InitialData);

            view.ViewModel.OnCompleted += OnCheckDepositAddEditCompleted;

            _layoutManager.LoadContentPanel(
                view,
                ViewTarget.Modal,
                AnimationType.Push);
        }

        /// <summary>
        /// Has no `IsBusy` check. It is opened non-batch from the commands, and with `isBatch` true
        /// after a deposit is created or after `SaveAndNew`.
        /// </summary>
        private void AddCheckDepositItem(bool isBatch = false)
        {
            var view = new CheckDepositItemAddEditView();

            view.ViewModel.OnCompleted += OnCheckDepositItemAddEditCompleted;

            view.ViewModel.SetValue(BaseViewModel.ModeProperty, ActionMode.Create);
            view.ViewModel.SetValue(CheckDepositItemAddEditViewModel.CheckDepositProperty, SelectedItem);
            view.ViewModel.SetValue(CheckDepositItemAddEditViewModel.IsBatchProperty, isBatch);

            _layoutManager.LoadContentPanel(
                view,
                ViewTarget.Modal,
                AnimationType.Push);
        }

        /// <summary>
        /// Sums `Amount` over non-virtual-credit items, treating null as 0, but counts every item.
        /// Example: amounts 100, a virtual credit of 50 and null give amount 100 and count 3. A
        /// deposit without items gets 0 and 0; a null deposit is left alone.
        /// </summary>
        private void RefreshCountsAndTotals(CheckDeposit item)
        {
            decimal amount = 0;
            int count = 0;

            if (item?.Items?.Items != null)
            {
                amount = item.Items.Items
                .Where(w => !w.IsVirtualCredit)
                .Sum(x => x.Amount.GetValueOrDefault());
                count = item.Items.Items.Count();
            }

            item?.SetValue("TotalItems", count);
            item?.SetValue("TotalAmount", amount);
        }

        /// <summary>
        /// Keeps the spinner in step with visibility: it is shown when the page appears with an
        /// unloaded selected deposit, and hidden on any other `IsShowing` change, including when
        /// the page hides mid-load.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "IsShowing")
            {
                if (IsShowing && SelectedItem != null && !SelectedItem.DetailsLoaded)
                {
                    _layoutManager.ShowSpinner(View as View, true);
                }
                else
                {
                    _layoutManager.HideSpinner();
                }
            }
        }

        /// <summary>
        /// A deleted result with a known old deposit removes it. A null old deposit means a create
        /// and adds the new one. Any other case is an edit, where only totals are recomputed.
        /// `TotalCount` changes only when the deposit's status is in the active filter; for
        /// example, with a filter of statuses 1 and 2, deleting a status-3 deposit leaves it
        /// unchanged. A null result does nothing.
        /// </summary>
        private void ActionCallback(CheckDeposit oldItem, CheckDeposit newItem)
        {
            if (newItem != null)
            {
                if (oldItem != null && newItem.Deleted)
                {
                    RemoveItem(oldItem);
                    ToggleMasterDetail();

                    if (SearchModel.Filter.Status.Contains(oldItem.Status.Id))
                    {
                        TotalCount--;
                    }
                }
                else if (oldItem == null)
                {
                    AddItem(newItem);
                    ToggleMasterDetail();

                    if (SearchModel.Filter.Status.Contains(newItem.Status.Id))
                    {
                        TotalCount++;
                    }
                }

                RefreshCountsAndTotals(newItem);
            }
        }

        /// <summary>
        /// Ignores the old and new items and marks the deposit unloaded, then re-fetches it, so its
        /// items come from the server; `deposit` must be non-null.
        /// </summary>
        private void ActionCallback(CheckDeposit deposit, CheckDepositItem oldItem, CheckDepositItem newItem)
        {
            deposit.DetailsLoaded = false;

            LoadSelectedItemContext(deposit);
        }

        /// <summary>
        /// In edit mode the form's deposit is the old item; otherwise null marks a create. The
        /// handler detaches itself and closes the modal before possibly opening the next form.
        /// </summary>
        private void OnCheckDepositAddEditCompleted(object sender, GenericEventArgs args)
        {
            var vm = sender as CheckDepositAddEditViewModel;
            var item = (args.Callback as CheckDeposit);

            if (vm.Mode == ActionMode.Edit)
            {
                ActionCallback(vm.CheckDeposit, item);
            }
            else
            {
                ActionCallback(null, item);
            }

            vm.OnCompleted -= OnCheckDepositAddEditCompleted;

            _layoutManager.HidePanel(ViewTarget.Modal);

            if (vm.Mode != ActionMode.Edit)
            {
                // `Mode` is not `Edit` inside this branch, so the item form opens in batch mode
                // for `SelectedItem`.
                AddCheckDepositItem(vm.Mode != ActionMode.Edit);
            }
        }

        /// <summary>
        /// Expects the sender to be the item form's view model and `Callback` to hold
        /// `CheckDepositItemAddEditEventArgs`. `SaveAndNew` reopens the form in batch mode after
        /// this one closes.
        /// </summary>
        private void OnCheckDepositItemAddEditCompleted(object sender, GenericEventArgs args)
        {
            var vm = sender as CheckDepositItemAddEditViewModel;
            var result = (args.Callback as CheckDepositItemAddEditEventArgs);

            if (vm.Mode == ActionMode.Edit)
            {
                ActionCallback(vm.CheckDeposit, _selectedCheckDepositItem, result.Item);
            }
            else
            {
                ActionCallback(vm.CheckDeposit, null, result.Item);
            }

            vm.OnCompleted -= OnCheckDepositItemAddEditCompleted;

            _layoutManager.HidePanel(ViewTarget.Modal);

            if (result.Action == ActionMethod.SaveAndNew)
            {
                AddCheckDepositItem(true);
            }
        }
    }
}
