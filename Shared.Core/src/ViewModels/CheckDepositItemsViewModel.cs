/*
 * Backs a searchable list of check deposits grouped by account number. The constructor gives
 * SearchModel an empty filter and a first page of Take items. Initialize sends that model to the
 * deposit service once and treats a missing reply or missing permissions as a failed load.
 * Otherwise it seeds ItemsSource and TotalCount before the base class runs. SearchFiltersUpdated
 * reaches the base search only when the load succeeded and the permissions include viewing
 * deposits.
 */
using Shared.Core.Enums;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Common;
using Shared.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class CheckDepositItemsViewModel : BaseMasterSearchableListViewModel<CheckDeposit, CheckDepositFilter>
    {
        public static readonly BindableProperty AddCheckDepositCommandProperty =
            BindableProperty.Create(
                nameof(AddCheckDepositCommand), typeof(ICommand), typeof(CheckDepositItemsViewModel));

        public ICommand AddCheckDepositCommand
        {
            get => (ICommand)GetValue(AddCheckDepositCommandProperty);
            set => SetValue(AddCheckDepositCommandProperty, value);
        }

        private int _remainingCount = 0;
        private bool _initialDataFailed = false;
        private readonly ICheckDepositService _checkDepositService;
        private CheckDepositInitialData _initialData = new CheckDepositInitialData();

        /// <summary>
        /// Page size of 50, copied into the pager by Setup.
        /// </summary>
        protected override int Take { get; set; } = 50;

        public int RemainingCount
        {
            get => _remainingCount;
            set
            {
                SetValue(ref _remainingCount, value);
            }
        }
        public bool InitialDataFailed
        {
            get => _initialDataFailed;
            set
            {
                SetValue(ref _initialDataFailed, value);
            }
        }
        public CheckDepositInitialData InitialData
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

        /// <summary>
        /// Groups deposits by account number; a null deposit or account gives a null key.
        /// </summary>
        protected override Func<CheckDeposit, string> GroupedKey
        {
            get => (k) => k?.Account?.Number;
        }

        public CheckDepositItemsViewModel(ICheckDepositService checkDepositService, IDeviceHelper deviceHelper) : base(checkDepositService, deviceHelper)
        {
            _checkDepositService = checkDepositService;

            Setup();
        }

        void SetTitle()
        {
        }

        protected override async Task Initialize()
        {
            // Loading runs only while DidInit is false; SetTitle and base initialization run on
            // every call.
            if (!DidInit)
            {
                // While loading, both Has flags copy IsBusy and so read true, and HasItems stays
                // false until items arrive.
                IsBusy = true;
                HasUnfiltered = IsBusy;
                HasFiltered = IsBusy;
                HasItems = false;

                InitialData = await _checkDepositService.GetInitialDataAsync(SearchModel);
                // A null reply or a permission set of None counts as failure, which leaves the
                // list empty and later blocks searching.
                InitialDataFailed = InitialData == null ||
                    InitialData.DepositPermissions == CheckDepositPermission.None;

                if (!InitialDataFailed)
                {
                    if (InitialData.DepositList != null)
                    {
                        TotalCount = InitialData.DepositList.TotalCount;

                        if (InitialData.DepositList.Items != null)
                        {
                            ItemsSource.AddRange(InitialData.DepositList.Items);
                            HasItems = ItemsSource.Any();
                        }
                    }
                }

                // HasUnfiltered reflects whether any deposits arrived; for example, an empty
                // DepositList gives false.
                HasFiltered = true;
                HasUnfiltered = HasItems;

                IsBusy = false;
            }

            SetTitle();
            await base.Initialize();
        }

        void Setup()
        {            
            SearchModel.Filter = new CheckDepositFilter();
            SearchModel.PagerInfo = new DetailedPagerInfo()
            {
                Skip = 0,
                Take = Take,
            };
        }

        protected override async Task SearchFiltersUpdated(CheckDepositFilter filters, bool isCleared = false)
        {            
            // When blocked, the new filter is only stored on SearchModel and no search runs.
            if(InitialDataFailed || !InitialData.DepositPermissions.HasFlag(CheckDepositPermission.CanViewDeposit))
            {
                SearchModel.Filter = filters;
                return; 
            }

            // Locations from the initial data replace any location the caller set; without them
            // the filter gets null.
            filters.Location = InitialData?.Locations?.ToList();

            // The search counts as cleared when there is no quick-search text and no status
            // selected.
            await base.SearchFiltersUpdated(filters, string.IsNullOrEmpty(filters.QuickSearch)
                && !filters.Status.Any());
        }
    }
}
