/*
 * Runs a searchable, grouped list of issued items, together with a status whose in-review count is
 * shown as RemainingCount. Polling starts in the constructor: every 30 seconds the status is
 * refetched until disposal. Initialize loads initial data without accounts, seeds the status from
 * it, and only then runs the base list load. Filter updates recompute whether the search counts as
 * cleared.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using System;
using System.Linq;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class PosPayIssuedItemsViewModel : BaseMasterSearchableListViewModel<PosPayIssuedItemSummary, PosPayIssuedItemSummaryFilter>
    {
        private bool _isBatchList;
        private int _remainingCount;
        private PosPayInitialData _initialData;
        private PosPayStatus _status;

        private readonly IPosPayService _posPayService;
        private readonly IPosPayIssuedItemsService _issuedItemsService;
        private readonly IPosPayIssuedItemsSummaryService _issuedItemsSummaryService;

        public bool IsBatchList
        {
            get { return _isBatchList; }
            set { SetValue(ref _isBatchList, value); }
        }

        public int RemainingCount
        {
            get { return _remainingCount; }
            set { SetValue(ref _remainingCount, value); }
        }

        /// <summary>
        /// Two-way bindable command with a null default.
        /// </summary>
        public static readonly BindableProperty AddIssuedItemCommandProperty = BindableProperty.Create(nameof(AddIssuedItemCommand), typeof(System.Windows.Input.ICommand), typeof(PosPayIssuedItemsViewModel), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
        public System.Windows.Input.ICommand AddIssuedItemCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(AddIssuedItemCommandProperty); }
            set { SetValue(AddIssuedItemCommandProperty, value); }
        }

        public PosPayInitialData InitialData
        {
            get => _initialData;
            set
            {
                if (_initialData != value)
                {
                    _initialData = value;
                    OnPropertyChanged(nameof(InitialData));
                }
            }
        }

        public PosPayStatus Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                }
            }
        }

        /// <summary>
        /// Groups items by account full name; an item or account that is null yields a null key.
        /// </summary>
        protected override Func<PosPayIssuedItemSummary, string> GroupedKey => (k) => { return k?.Account?.FullName; };

        public PosPayIssuedItemsViewModel(
            IPosPayIssuedItemsSummaryService issuedItemsSummaryService, 
            IPosPayIssuedItemsService issuedItemsService, 
            IPosPayService posPayService, 
            IDeviceHelper deviceHelper) : base(issuedItemsSummaryService, deviceHelper)
        {
            _issuedItemsSummaryService = issuedItemsSummaryService;
            _issuedItemsService = issuedItemsService;
            _posPayService = posPayService;

            Setup();
        }

        /// <summary>
        /// Uses the given status, or fetches one when it is null; a null result leaves
        /// RemainingCount at its last value. Example: InReviewTotalCount 3 sets RemainingCount to
        /// 3.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateStatus(PosPayStatus status = null)
        {
            Status = status ?? await _posPayService.GetStatusAsync();
            if (Status == null)
                return;

            RemainingCount = Status.InReviewTotalCount;
        }

        protected override async System.Threading.Tasks.Task Initialize()
        {
            InitialData = await _posPayService.GetInitialDataAsync(new ListInitialDataConfig { GetAccounts = false });
            // When InitialData or its Status is null, UpdateStatus falls back to fetching the
            // status.
            await UpdateStatus(InitialData?.Status);

            await base.Initialize();
        }

        private void Setup()
        {
            Device.StartTimer(new TimeSpan(0, 0, 30), () =>
            {
                if (DidDispose)
                    return false;

                // The tick does not wait for the update; the continuation discards its outcome,
                // and the timer keeps running by returning true.
                UpdateStatus().ContinueWith(t => { return true; });
                return true;
            });

            // Gives the search model a filter from the constructor, before Initialize runs.
            SearchModel.Filter = new PosPayIssuedItemSummaryFilter();
        }

        protected async override System.Threading.Tasks.Task SearchFiltersUpdated(PosPayIssuedItemSummaryFilter filters, bool isCleared = false)
        {
            // Ignores the passed isCleared and recomputes it: true only when QuickSearch is null
            // or empty and no Status is selected; for example, empty text with one status gives
            // false.
            await base.SearchFiltersUpdated(filters, string.IsNullOrEmpty(filters.QuickSearch) && !filters.Status.Any());
        }
    }
}
