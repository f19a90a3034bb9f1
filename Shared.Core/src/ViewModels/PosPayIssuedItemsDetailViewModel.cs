/*
 * Drives a detail carousel of PosPay issued item summaries. When the selected summary changes or
 * the master-detail view toggles, LoadSelectedItemContext fetches either a single issued item or a
 * whole batch into SelectedItemContext. A version counter discards results from loads that a newer
 * load has overtaken. For batches, SetBatchSummaryItems builds per-account rows and totals for
 * issued or voided items, and ToggleIssuedItemTypeCommand switches between the two. The action
 * commands hand the item to a service along with a callback. That callback merges the returned
 * model into the loaded context and the carousel's SelectedItem, then adjusts RemainingCount and
 * the search TotalCount.
 */
using Autofac;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Shared.Core.Helpers;
using Shared.Core.Models;
using Shared.Core.Dtos;
using Shared.Core.Resources;
using Shared.Core.Events;
using Shared.Core.Interfaces;
using Shared.Core.Controls;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Shared.Core.ViewModels;
using Shared.Core.Models.Enums;
using Shared.Core.Views;
using Shared.Core.Extensions;

namespace Shared.Core.ViewModels
{
    public class PosPayIssuedItemsDetailViewModel : BaseDetailSearchableCarouselViewModel<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter>
    {
        /// <summary>
        /// Two-way binding lets a bound source receive the decrement that ActionCallback applies
        /// when an item moves to InReview.
        /// </summary>
        public static readonly BindableProperty RemainingCountProperty = BindableProperty.Create(nameof(RemainingCount), typeof(int), typeof(PosPayIssuedItemsDetailViewModel), default(int), BindingMode.TwoWay);       
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(PosPayStatus), typeof(PosPayIssuedItemsDetailViewModel), default(PosPayStatus), BindingMode.OneWay);
        public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(nameof(InitialData), typeof(PosPayInitialData), typeof(PosPayIssuedItemsDetailViewModel), default(PosPayInitialData), BindingMode.OneWay);

        /// <summary>
        /// The number of items remaining for approval/confirmation
        /// </summary>
        public int RemainingCount
        {
            get { return (int)GetValue(RemainingCountProperty); }
            set { SetValue(RemainingCountProperty, value); }
        }

        /// <summary>
        /// The Pos Pay Status
        /// </summary>
        public PosPayStatus Status
        {
            get { return (PosPayStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// The Initial Data
        /// </summary>
        public PosPayInitialData InitialData
        {
            get { return (PosPayInitialData)GetValue(InitialDataProperty); }
            set { SetValue(InitialDataProperty, value); }
        }

        /// <summary>
        /// Holds either a PosPayIssuedItem or a PosPayIssuedItemBatch, depending on which service
        /// loaded it. LoadSelectedItemContext casts it to BaseModel to compare keys, so any value
        /// stored here must derive from BaseModel or that cast throws.
        /// </summary>
        private object _selectedItemContext;
        /// <summary>
        /// The selected item context
        /// </summary>
        public object SelectedItemContext
        {
            get
            {
                return _selectedItemContext;
            }
            set
            {
                // Notifies only when the reference changes, unlike the total and count setters
                // below, which notify on every assignment.
                if (_selectedItemContext != value)
                {
                    _selectedItemContext = value;
                    OnPropertyChanged();
                }
            }
        }

        private decimal _selectedItemTotal;
        /// <summary>
        /// The total for the selected item
        /// </summary>
        public decimal SelectedItemTotal
        {
            get
            {
                return _selectedItemTotal;
            }
            set
            {
                _selectedItemTotal = value;
                OnPropertyChanged();
            }
        }

        private decimal _itemBatchTotal;
        /// <summary>
        /// The total for the batches
        /// </summary>
        public decimal ItemBatchTotal
        {
            get
            {
                return _itemBatchTotal;
            }
            set
            {
                _itemBatchTotal = value;
                OnPropertyChanged();
            }
        }

        private int _itemBatchCount;
        /// <summary>
        /// The count of batch items
        /// </summary>
        public int ItemBatchCount
        {
            get
            {
                return _itemBatchCount;
            }
            set
            {
                _itemBatchCount = value;
                OnPropertyChanged();
            }
        }

        private int _selectedItemCount;
        /// <summary>
        /// The count of batched items of the selected type
        /// </summary>
        public int SelectedItemCount
        {
            get
            {
                return _selectedItemCount;
            }
            set
            {
                _selectedItemCount = value;
                OnPropertyChanged();
            }
        }

        private int _issuedItemCount;
        /// <summary>
        /// The number of issued items
        /// </summary>
        public int IssuedItemCount
        {
            get
            {
                return _issuedItemCount;
            }
            set
            {
                _issuedItemCount = value;
                OnPropertyChanged();
            }
        }

        private int _voidedItemCount;
        /// <summary>
        /// The number of voided items
        /// </summary>
        public int VoidedItemCount
        {
            get
            {
                return _voidedItemCount;
            }
            set
            {
                _voidedItemCount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Decides whether SetBatchSummaryItems shows issued or voided account rows. It is reset to
        /// Issued on each batch load and changed by ToggleIssuedItemTypeCommand.
        /// </summary>
        private PosPayIssuedItemTypeEnum _selectedItemType;
        /// <summary>
        /// The selected item type
        /// </summary>
        public PosPayIssuedItemTypeEnum SelectedItemType
        {
            get { return _selectedItemType; }
            set
            {
                _selectedItemType = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The view batch list command
        /// </summary>
        public ICommand ViewBatchListCommand { get; set; }

        /// <summary>
        /// The add Issued Item command
        /// </summary>
        public ICommand AddIssuedItemCommand { get; set; }

        /// <summary>
        /// The edit Issued Item command
        /// </summary>
        public ICommand EditIssuedItemCommand { get; set; }

        /// <summary>
        /// The approve Issued Item command
        /// </summary>
        public ICommand ApproveIssuedItemCommand { get; set; }

        /// <summary>
        /// The cancel Issued Item command
        /// </summary>
        public ICommand CancelIssuedItemCommand { get; set; }

        /// <summary>
        /// The approve batch command
        /// </summary>
        public ICommand ApproveBatchCommand { get; set; }

        /// <summary>
        /// The confirm batch command
        /// </summary>
        public ICommand ConfirmBatchCommand { get; set; }

        /// <summary>
        /// The cancel batch command
        /// </summary>
        public ICommand CancelBatchCommand { get; set; }

        /// <summary>
        /// The remove Issued Item command
        /// </summary>
        public ICommand RemoveIssuedItemCommand { get; set; }        

        /// <summary>
        /// The delete Issued Item command
        /// </summary>
        public ICommand DeleteIssuedItemCommand { get; set; }        

        /// <summary>
        /// The toggle Issued Item type command
        /// </summary>
        public ICommand ToggleIssuedItemTypeCommand { get; set; }

        private double _batchSummaryTableHeight;
        /// <summary>
        /// The height of the batch summary table
        /// </summary>
        public double BatchSummaryTableHeight
        {
            get { return _batchSummaryTableHeight; }
            set { SetValue(ref _batchSummaryTableHeight, value); }
        }

        /// <summary>
        /// The summary items source
        /// </summary>
        public SynchronizedObservableCollection<PosPayIssuedItemBatchSummary> BatchSummaryItemsSource { get; set; } = new SynchronizedObservableCollection<PosPayIssuedItemBatchSummary>();
        /// <summary>
        /// Rebuilds the per-account rows for one item type and recomputes all batch totals. A null
        /// batch returns before clearing, so rows and totals from an earlier batch stay in place;
        /// this happens when the context is an individual item and the "as" cast yields null.
        /// </summary>
        private void SetBatchSummaryItems(PosPayIssuedItemBatch batch, PosPayIssuedItemTypeEnum itemType = PosPayIssuedItemTypeEnum.Issued)
        {
            if(batch == null)
            {
                return;
            }
            BatchSummaryItemsSource.Clear();
            // With Issued, only accounts with TotalItems > 0 are kept; any other type uses the
            // void fields. Example: account A has 3 issued and 0 voided, account B has 0 issued
            // and 2 voided; Issued shows only A, and Void shows only B.
            foreach(AccountSummary item in batch.AccountSummaries.Where(x => itemType == PosPayIssuedItemTypeEnum.Issued ? x.TotalItems > 0 : x.TotalVoidItems > 0))
            {
                BatchSummaryItemsSource.Add(new PosPayIssuedItemBatchSummary() { Account = item.Account, TotalCount = itemType == PosPayIssuedItemTypeEnum.Issued ? item.TotalItems : item.TotalVoidItems, TotalAmount = itemType == PosPayIssuedItemTypeEnum.Issued ? item.TotalAmount : item.TotalVoidAmount });
            }
            // Sizes the table at 32 units per row, so three rows give 96.
            BatchSummaryTableHeight = BatchSummaryItemsSource.Count * 32;
            // These two totals cover only the rows just shown, that is, only the selected item
            // type.
            SelectedItemCount = BatchSummaryItemsSource.Sum(x => x.TotalCount);
            SelectedItemTotal = BatchSummaryItemsSource.Sum(x => x.TotalAmount);
            // These four totals span every account and both types, whatever the filter. With A at
            // 3 issued for 300 and B at 2 voided for 50: ItemBatchCount is 5, ItemBatchTotal is
            // 350, IssuedItemCount is 3 and VoidedItemCount is 2.
            ItemBatchCount = batch.AccountSummaries.Sum(x => x.TotalItems + x.TotalVoidItems);
            ItemBatchTotal = batch.AccountSummaries.Sum(x => x.TotalAmount + x.TotalVoidAmount);
            IssuedItemCount = batch.AccountSummaries.Sum(x => x.TotalItems);
            VoidedItemCount = batch.AccountSummaries.Sum(x => x.TotalVoidItems);
            // Raised explicitly because the collection reference never changes; only its contents
            // do.
            OnPropertyChanged(nameof(BatchSummaryItemsSource));
        }
        private readonly IPosPayIssuedItemsService _issuedItemService;
        private readonly IPosPayIssuedItemsBatchService _issuedItemBatchService;
        private readonly IPosPayIssuedItemsSummaryService _issuedItemSummaryService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Incremented at the start of each context load. Each awaited fetch compares its captured
        /// value with this field and drops the result if a later load has started since.
        /// </summary>
        private int _loadVersion;

        public PosPayIssuedItemsDetailViewModel(IPosPayIssuedItemsSummaryService issuedItemSummaryService,
                                                IPosPayIssuedItemsService issuedItemService,
                                                IPosPayIssuedItemsBatchService issuedItemBatchService,
                                                IDialogService dialogService) : base(issuedItemSummaryService)
        {
            DidInit = false;

            _issuedItemSummaryService = issuedItemSummaryService;
            _issuedItemService = issuedItemService;
            _issuedItemBatchService = issuedItemBatchService;
            _dialogService = dialogService;
        }

        /// <summary>
        /// Occurs when Master Detail view is toggled
        /// </summary>
        public override void OnMasterDetailToggled(object sender, EventArgs e)
        {
            base.OnMasterDetailToggled(sender, e);
            // Reloads the context for the current selection after the toggle. This is a no-op when
            // the loaded context already has the same Key.
            LoadSelectedItemContext(SelectedItem);
        }

        /// <summary>
        /// Loads the selected item context
        /// </summary>
        private async void LoadSelectedItemContext(PosPayIssuedItemSummary item)
        {
            // Skips a null item, and skips an item whose Key matches the context already loaded,
            // so repeated selection does not refetch.
            if(item == null || (SelectedItemContext != null && ((BaseModel)SelectedItemContext).Key == item.Key))
            {
                return;
            }
            // Captures this load's version before any await, so stale continuations can recognise
            // themselves.
            int loadVersion = ++_loadVersion;
            IsLoading = true;
            // The spinner is shown only while the view is showing, but the HideSpinner call at the
            // end runs either way.
            if (IsShowing)
            {
                _layoutManager.ShowSpinner(View as Xamarin.Forms.View, true);
            }
            // Treats the summary as individual when its type flag is contained in AllIndividual;
            // every other type is loaded as a batch.
            if (PosPayIssuedItemSummaryTypeEnum.AllIndividual.HasFlag(item.ItemType.Id))
            {
                //Selected item is individual, get the item
                PosPayIssuedItem itemContext = await _issuedItemService.GetItemAsync(item?.Key);
                // A superseded load returns here without clearing IsLoading or the spinner,
                // leaving both for the newest load to reset.
                if (loadVersion != _loadVersion)
                {
                    return;
                }
                SelectedItemContext = itemContext;
            }
            else
            {
                //Selected item is a batch, get the batch
                PosPayIssuedItemBatch batchContext = await _issuedItemBatchService.GetBatchAsync(item?.Key);
                if (loadVersion != _loadVersion)
                {
                    return;
                }
                SelectedItemContext = batchContext;
                // Each newly loaded batch starts on the issued view before its rows are built.
                SelectedItemType = PosPayIssuedItemTypeEnum.Issued;
                SetBatchSummaryItems(SelectedItemContext as PosPayIssuedItemBatch);
                //Issue set to void if there are no items but there are voided items
                if(_issuedItemCount <= 0 && _voidedItemCount > 0)
                {
                    SelectedItemType = PosPayIssuedItemTypeEnum.Void;
                    SetBatchSummaryItems(SelectedItemContext as PosPayIssuedItemBatch, SelectedItemType);
                }
            }           
            // Reached only by the load that is still current.
            IsLoading = false;
            _layoutManager.HideSpinner();
        }

        /// <summary>
        /// Occurs when position is selected
        /// </summary>
        protected override async Task PositionSelected(Action<PosPayIssuedItemSummary> beforeLoadMore = null, Action afterLoadMore = null)
        {
            // Supplies LoadSelectedItemContext as the base class's before-load hook, in place of
            // any beforeLoadMore the caller passed; afterLoadMore is forwarded unchanged.
            await base.PositionSelected((x) => LoadSelectedItemContext(x), afterLoadMore);
        }

        /// <summary>
        /// Sets the view commands
        /// </summary>
        protected override void SetCommands()
        {

            base.SetCommands();

            // Opens the batch master-detail view for the given batch as a full modal overlay.
            ViewBatchListCommand = new Command<PosPayIssuedItemBatch>((item) =>
            {
                PosPayIssuedItemsBatchMasterDetailView posPayIssuedItemsBatchMasterDetailView = new PosPayIssuedItemsBatchMasterDetailView(item);
                _layoutManager.LoadContentPanel(posPayIssuedItemsBatchMasterDetailView, ViewTarget.FullModal, AnimationType.Overlay);
            });

            //Cancel Item Batch
            CancelBatchCommand = new Command<PosPayIssuedItemBatch>(async (item) =>
            {
                // Each service action receives the item, the flag true and a callback. The
                // callback routes the returned model to the ActionCallback overload matching the
                // item's static type: batch or single item.
                await _issuedItemBatchService.CancelBatchAsync(item, true, callback: (a) => ActionCallback(item, a));
            });

            //Cancel Item
            CancelIssuedItemCommand = new Command<PosPayIssuedItem>(async (item) =>
            {
                await _issuedItemService.CancelItemAsync(item, true, callback: (a) => ActionCallback(item, a));
            });

            //Remove item
            RemoveIssuedItemCommand = new Command<PosPayIssuedItem>(async (item) =>
            {
                await _issuedItemService.RemoveItemAsync(item, true, callback: (a) => ActionCallback(item, a));
            });

            //Delete item
            DeleteIssuedItemCommand = new Command<PosPayIssuedItem>(async (item) =>
            {
                // Deletion runs only after the user confirms the dialog; cancelling does nothing.
                if (await _dialogService.DisplayAlert(string.Empty, Shared.Core.Resources.Strings.ItemDeleteConfirmation, "Confirm", "Cancel"))
                {
                    await _issuedItemService.DeleteItemAsync(item, true, callback: (a) => ActionCallback(item, a));
                }
            });

            //Approve Item
            ApproveIssuedItemCommand = new Command<PosPayIssuedItem>(async (item) =>
            {
                await _issuedItemService.ApproveItemAsync(item, true, callback: (a) => ActionCallback(item, a));
            });

            //Approve Item Batch
            ApproveBatchCommand = new Command<PosPayIssuedItemBatch>(async (item) =>
            {
                await _issuedItemBatchService.ApproveBatchAsync(item, true, callback: (a) => ActionCallback(item, a));
            });

            //Confirm Item Batch
            ConfirmBatchCommand = new Command<PosPayIssuedItemBatch>(async (item) =>
            {
                await _issuedItemBatchService.ConfirmBatchAsync(item, true, callback: (a) => ActionCallback(item, a));
            });

            //Edit Item
            EditIssuedItemCommand = new Command((item) =>
            {
                PosPayIssuedItemAddEditView posPayIssuedItemAddEditView = new PosPayIssuedItemAddEditView();
                // Binds the editor's item to this model's SelectedItemContext, and below its
                // InitialData, so the editor works on the currently loaded item.
                posPayIssuedItemAddEditView.ViewModel.SetBinding(PosPayIssuedItemAddEditViewModel.IssuedItemProperty, new Binding("SelectedItemContext") { Source = this });
                posPayIssuedItemAddEditView.ViewModel.SetBinding(PosPayIssuedItemAddEditViewModel.InitialDataProperty, new Binding("InitialData") { Source = this });
                posPayIssuedItemAddEditView.ViewModel.IsEdit = true;
                // The subscription is removed again in OnAddEditCompleted once the editor
                // finishes.
                posPayIssuedItemAddEditView.ViewModel.OnCompleted += OnAddEditCompleted;

                _layoutManager.LoadContentPanel(posPayIssuedItemAddEditView, ViewTarget.Modal, AnimationType.Push);
            });

            //Add Item
            AddIssuedItemCommand = new Command((item) =>
            {
                // Add binds only InitialData and leaves IsEdit untouched. OnAddEditCompleted then
                // takes its add branch and passes a null old item, which creates a new summary.
                PosPayIssuedItemAddEditView posPayIssuedItemAddEditView = new PosPayIssuedItemAddEditView();
                posPayIssuedItemAddEditView.ViewModel.SetBinding(PosPayIssuedItemAddEditViewModel.InitialDataProperty, new Binding("InitialData") { Source = this });
                posPayIssuedItemAddEditView.ViewModel.OnCompleted += OnAddEditCompleted;

                _layoutManager.LoadContentPanel(posPayIssuedItemAddEditView, ViewTarget.Modal, AnimationType.Push);
            });

            //Toggle Item type
            ToggleIssuedItemTypeCommand = new Command<PosPayIssuedItemTypeEnum>((type) =>
            {
                // Ignores a toggle to the type already shown, and, in the switch, a toggle to a
                // type with no items in the batch. For example, with VoidedItemCount 0, choosing
                // Void changes nothing.
                if(SelectedItemType == type)
                {
                    return;
                }                
                // Types other than Issued and Void pass the switch without a count check.
                switch (type)
                {
                    case PosPayIssuedItemTypeEnum.Issued:
                        if(_issuedItemCount == 0)
                        {
                            return;
                        }
                        break;
                    case PosPayIssuedItemTypeEnum.Void:
                        if(_voidedItemCount == 0)
                        {
                            return;
                        }
                        break;
                }
                SelectedItemType = type;
                SetBatchSummaryItems(SelectedItemContext as PosPayIssuedItemBatch, SelectedItemType);
            });
        }

        /// <summary>
        /// Occurs when item has been Added/Edited
        /// </summary>
        private void OnAddEditCompleted(object sender, GenericEventArgs args)
        {
            // The sender is expected to be the editor view model this handler was attached to; its
            // IsEdit flag picks the branch.
            PosPayIssuedItemAddEditViewModel viewModel = sender as PosPayIssuedItemAddEditViewModel;
            PosPayIssuedItem newItem = args.Callback as PosPayIssuedItem;
            //Executes edit transaction
            if (viewModel.IsEdit)
            {
                // For an edit, the loaded context is the old item that gets merged and compared;
                // for an add, null makes ActionCallback add a new summary.
                ActionCallback(SelectedItemContext as PosPayIssuedItem, newItem);
            }
            else
            {
                ActionCallback(null, newItem);
            }
            // Closes the modal and detaches the handler, so a finished editor no longer calls back
            // into this model.
            _layoutManager.HidePanel(ViewTarget.Modal);
            viewModel.OnCompleted -= OnAddEditCompleted;
        }

        /// <summary>
        /// Sets the view position
        /// </summary>
        protected override void SetPosition(int position = -1)
        {
            base.SetPosition(position);
            string title = "Issued Item Detail";
            // The title defaults to issued. A Void type overrides it, and a Batch type overrides
            // it again. Both checks use exact equality, not the flag test used when loading.
            if(SelectedItem?.ItemType?.Id == PosPayIssuedItemSummaryTypeEnum.Void)
            {
                title = "Voided Item Detail";
            }
            if (SelectedItem?.ItemType?.Id == PosPayIssuedItemSummaryTypeEnum.Batch)
            {
                title = "Batch Detail";
            }
            Title = title;            
        }

        /// <summary>
        /// The action callback, assigns the changes applies to the selected item
        /// </summary>
        private void ActionCallback(PosPayIssuedItemBatch oldItem, PosPayIssuedItemBatch newItem)
        {
            // Merges the returned batch into the old one when present, then into the carousel's
            // SelectedItem. SelectedItem must be non-null here.
            oldItem?.ApplyFrom(newItem);
            SelectedItem.ApplyFrom(newItem);
        }

        /// <summary>
        /// Occurs when a property has been updated with change
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Any change to IsShowing hides the spinner, so a load that started while the view was
            // visible cannot leave it spinning after the view hides.
            if (nameof(IsShowing) == propertyName)
            {
                _layoutManager.HideSpinner();
                return;
            }
        }

        /// <summary>
        /// The action callback, assigns the changes applies to the selected item
        /// </summary>
        private void ActionCallback(PosPayIssuedItem oldItem, PosPayIssuedItem newItem)
        {
            // Keeps the item detail, the carousel summary and the counters in step after an add,
            // edit or status action.
            bool decrementRemaining = false;
            if(oldItem != null && newItem != null)
            {
                // Computed before the merge. RemainingCount drops by one only when both items
                // exist, the new status is InReview, and the Status values differ.
                decrementRemaining = newItem.Status.Id == PosPayIssuedItemStatusEnum.InReview && oldItem.Status != newItem.Status;
                oldItem.ApplyFrom(newItem);
                SelectedItem.ApplyFrom(newItem);
            }
            if (decrementRemaining)
            {
                RemainingCount--;
            }
            //Updates item to search result if adding or editing a value
            if (SearchModel.Filter.Status.Any())
            {
                if (oldItem != null)
                {
                    // A deleted item's summary is removed from the carousel.
                    if (newItem != null && newItem.Deleted)
                    {
                        RemoveItem(SelectedItem);
                    }
                    // Checks oldItem's summary status after the merge above. If it falls outside
                    // the filter, TotalCount drops by one; a summary that is not deleted stays in
                    // ItemsSource.
                    if (!SearchModel.Filter.Status.Contains(oldItem.SummaryStatus.Id))
                    {
                        TotalCount--;
                    }
                }
                else if (oldItem == null && newItem != null)
                {
                    // Builds a summary for the added item. Key is copied explicitly, and the item
                    // type is converted from the issued item enum to the summary enum.
                    PosPayIssuedItemSummary item = new PosPayIssuedItemSummary();
                    item.ApplyFrom(newItem);
                    item.Key = newItem.Key;
                    item.ItemType.Id = newItem.ItemType.Id.ConvertEnum<PosPayIssuedItemSummaryTypeEnum>();
                    // The new summary is always appended, but TotalCount rises only when its
                    // summary status is in the filter.
                    ItemsSource.Add(item);
                    if (SearchModel.Filter.Status.Contains(newItem.SummaryStatus.Id))
                    {
                        TotalCount++;
                    }
                }
            }
        }
    }
}
