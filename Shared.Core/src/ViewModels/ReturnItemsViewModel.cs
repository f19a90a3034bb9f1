/*
 * Runs a searchable list of return items grouped by deposit account, with initial data and status
 * loaded after the base list initializes.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class ReturnItemsViewModel : 
        BaseMasterSearchableListViewModel<ReturnItem, ReturnItemFilter>
    {
        private ReturnItemsInitialData _initialData;
        private ReturnItemsStatus _status;

        private readonly IReturnItemsService _returnItemsService;

        public ReturnItemsInitialData InitialData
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

        public ReturnItemsStatus Status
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
        /// A null item or deposit account gives a null group key.
        /// </summary>
        protected override Func<ReturnItem, string> GroupedKey => (k)=> { return k?.DepositAccount?.FullName; };

        public ReturnItemsViewModel(IReturnItemsService returnItemsService, IDeviceHelper deviceHelper) : base(returnItemsService, deviceHelper)
        {
            _returnItemsService = returnItemsService;

            Setup();
        }

        private void Setup()
        {
            // Created in the constructor, so the search model has a filter before Initialize runs.
            SearchModel.Filter = new ReturnItemFilter();
        }

        protected override async Task Initialize()
        {
            // Unlike the issued items list, the base load runs first, and the initial data,
            // fetched without accounts, follows.
            await base.Initialize();

            var initialData = await _returnItemsService.GetInitialDataAsync(new ListInitialDataConfig { GetAccounts = false });
            InitialData = initialData;
            // Status is taken only from the initial data; a null InitialData or Status leaves it
            // null, with no separate fetch.
            Status = InitialData?.Status;
        }

        protected async override Task SearchFiltersUpdated(ReturnItemFilter filters, bool isCleared = false)
        {
            // isCleared is recomputed: true only when QuickSearch is null or empty and no
            // disposition is selected.
            await base.SearchFiltersUpdated(filters, string.IsNullOrEmpty(filters.QuickSearch) && !filters.Dispositions.Any());
        }
    }
}
