/*
 * Drives the master list of positive-pay decision items, grouped by account full name. A 30-second
 * timer refreshes the status until disposal, and RemainingCount follows the status's undecided
 * count. Initialize loads initial data without accounts, applies the bundled status, then defers
 * to the base. HasNoDecisions is re-announced after every filter change.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using System.Linq;
using System.Threading.Tasks;
using Shared.Core.Models;
using Shared.Core.Helpers;
using Shared.Core.Models.Enums;
using Shared.Core.Interfaces;
using Autofac;
using Xamarin.Forms.Xaml;

namespace Shared.Core.ViewModels
{
    public class PosPayDecisionItemsViewModel : BaseMasterSearchableListViewModel<PosPayDecisionItem, PosPayDecisionItemFilter>
	{
		private int _remainingCount;
		public int RemainingCount
		{
			get
			{
                return _remainingCount;
			}
			set
			{
                // Raises PropertyChanged on every assignment, even when the value is unchanged;
                // Status and InitialData behave the same.
                _remainingCount = value;
                OnPropertyChanged(nameof(RemainingCount));
			}
		}

		private PosPayStatus _status;
		public PosPayStatus Status
		{
			get
			{
				return _status;
			}
			set
			{
                _status = value;
                OnPropertyChanged(nameof(Status));
			}
		}

		private PosPayInitialData _initialData;
		public PosPayInitialData InitialData
		{
			get
			{
				return _initialData;
			}
			set
			{
                _initialData = value;
				OnPropertyChanged(nameof(InitialData));
			}
		}

        public bool HasNoDecisions
        {
            get
            {
                // True only for an empty list with no quick search and a decision filter of
                // exactly Undecided. For example, a filter of Undecided plus Pay gives false.
                return !HasItems && String.IsNullOrEmpty(SearchModel.Filter.QuickSearch) && SearchModel.Filter.Decision.Contains(PosPayDecisionItemStatus.Undecided) && SearchModel.Filter.Decision.Count == 1;
			}
        }

		protected override Func<PosPayDecisionItem, string> GroupedKey => k => k?.Account?.FullName;

		private readonly IPosPayDecisionItemsService _decisionItemsService;

		private readonly IPosPayService _posPayService;

		public PosPayDecisionItemsViewModel(IPosPayService posPayService, IPosPayDecisionItemsService decisionItemsService, IDeviceHelper deviceHelper) : base(decisionItemsService, deviceHelper)
		{
			_posPayService = posPayService;
			_decisionItemsService = decisionItemsService;

			Setup();
		}

		private async Task UpdateStatus(PosPayStatus status = null)
		{
			Status = status ?? await _posPayService.GetStatusAsync();

			if (Status == null)
				return;

			// The remaining count here is the number of undecided items in the status.
			RemainingCount = Status.UndecidedCount;
		}

		private void Setup()
		{
			// Every 30 seconds this refreshes the status; returning false after disposal ends the
			// timer.
			Device.StartTimer(new TimeSpan(0, 0, 30), () =>
			 {
				 if (DidDispose)
					 return false;

				 UpdateStatus();

				 return true;
			 });

			SearchModel.Filter = new PosPayDecisionItemFilter();
		}

		protected override async Task Initialize()
		{
			// Accounts are not requested, since this list has no account picker.
			InitialData = await _posPayService.GetInitialDataAsync(new ListInitialDataConfig() { GetAccounts = false });

			await UpdateStatus(InitialData?.Status);

			await base.Initialize();
		}

        protected override async Task SearchFiltersUpdated(PosPayDecisionItemFilter filters, bool isCleared = false)
        {
            // Treats the filters as cleared when QuickSearch is empty and no decisions are
            // selected, whatever isCleared was passed in.
            await base.SearchFiltersUpdated(filters, String.IsNullOrEmpty(filters.QuickSearch) && !filters.Decision.Any());
			// HasNoDecisions is computed and has no setter, so its change must be raised by hand
			// after the search update.
			OnPropertyChanged(nameof(HasNoDecisions));
        }
	}
}
