/*
 * Drives a searchable list of ACH positive pay decision items, grouped by account full name, and
 * keeps an undecided-item count current. Construction starts a 30-second timer that refetches
 * status until the instance is disposed, and it installs an empty filter. Initialize loads initial
 * data without accounts and seeds Status from it before the base initialization runs. Filter
 * changes go to the base class with a prompt flag worked out beforehand, and then HasNoDecisions
 * is raised again so the view can show its empty state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class AchPosPayDecisionItemsViewModel : BaseMasterSearchableListViewModel<AchPosPayDecisionItem, AchPosPayDecisionItemFilter>
    {
        #region Bindable Properties

        /// <summary>
        /// Nothing in this class assigns this command, so it stays null until a binding or a caller
        /// sets it.
        /// </summary>
        public static readonly BindableProperty PayDecisionItemCommandProperty = BindableProperty.Create(
            nameof(PayDecisionItemCommand),
            typeof(ICommand),
            typeof(AchPosPayDecisionItemsViewModel),
            null, BindingMode.OneWay);

        public ICommand PayDecisionItemCommand
        {
            get => (ICommand)GetValue(PayDecisionItemCommandProperty);
            set => SetValue(PayDecisionItemCommandProperty, value);
        }

        public static readonly BindableProperty ReturnDecisionItemCommandProperty = BindableProperty.Create(
            nameof(ReturnDecisionItemCommand),
            typeof(ICommand),
            typeof(AchPosPayDecisionItemsViewModel),
            null, BindingMode.OneWay);

        public ICommand ReturnDecisionItemCommand
        {
            get => (ICommand)GetValue(ReturnDecisionItemCommandProperty);
            set => SetValue(ReturnDecisionItemCommandProperty, value);
        }

        #endregion Bindable Properties

        #region Private Variables

        /// <summary>
        /// Mirrors Status.UndecidedCount and is refreshed only when a non-null status arrives, so a
        /// null status leaves the last count in place.
        /// </summary>
        private int _remainingCount;
        private AchPosPayStatus _status;
        private AchPosPayInitialData _initialData;

        private readonly IAchPosPayDecisionItemsService _decisionItemsService;
        private readonly IAchPosPayService _posPayService;

        #endregion Private Variables

        #region Public Properties

        public int RemainingCount
        {
            get { return _remainingCount; }
            set { SetValue(ref _remainingCount, value); }
        }

        public AchPosPayStatus Status
        {
            get { return _status; }
            set
            {
                // Notification fires only when the new value differs by !=, so assigning the
                // current value again is silent.
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged();
                }
            }
        }

        public AchPosPayInitialData InitialData
        {
            get { return _initialData; }
            set
            {
                if (_initialData != value)
                {
                    _initialData = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// True only when the list is empty, the quick search is blank, and the decision filter is
        /// exactly the single Undecided status. For example, {Undecided} with no items gives true,
        /// but Undecided plus any other status gives false. Nothing raises this automatically;
        /// SearchFiltersUpdated raises it by hand.
        /// </summary>
        public bool HasNoDecisions => !HasItems && string.IsNullOrEmpty(SearchModel.Filter.QuickSearch)
            && SearchModel.Filter.Decision.Contains(AchPosPayDecisionItemStatusEnum.Undecided) && SearchModel.Filter.Decision.Count == 1;

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// The null-conditional chain yields a null group key when the item or its account is null,
        /// instead of throwing.
        /// </summary>
        protected override Func<AchPosPayDecisionItem, string> GroupedKey =>
          new Func<AchPosPayDecisionItem, string>(k => k?.Account?.FullName);

        #endregion Private Properties

        #region Constructors

        /// <summary>
        /// The decision-item service becomes the base class's search source. Setup runs here, so
        /// the timer is already ticking before Initialize is called.
        /// </summary>
        public AchPosPayDecisionItemsViewModel(IAchPosPayService posPayService, IAchPosPayDecisionItemsService decisionItemsService, IDeviceHelper deviceHelper) : base(decisionItemsService, deviceHelper)
        {
            _posPayService = posPayService;
            _decisionItemsService = decisionItemsService;

            Setup();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Uses the supplied status when there is one, otherwise fetches it. A null result leaves
        /// RemainingCount unchanged.
        /// </summary>
        private async Task UpdateStatus(AchPosPayStatus status = null)
        {
            Status = status ?? await _posPayService.GetStatusAsync();
            if (Status == null) return;
            RemainingCount = Status.UndecidedCount;
        }

        private void Setup()
        {
            // Timer for updates
            Device.StartTimer(new TimeSpan(0, 0, 30), () =>
            {
                // Returning false stops the timer, so it ends on the first tick after disposal.
                if (DidDispose) return false;
                // Started without awaiting, so the timer callback returns at once and does not
                // wait for the fetch to finish.
                UpdateStatus().ContinueWith(t => true);
                return true;                    // True = Repeat again
            });

            SearchModel.Filter = new AchPosPayDecisionItemFilter();
        }

        protected override async Task Initialize()
        {
            // Asks for the initial data without the account list.
            InitialData = await _posPayService.GetInitialDataAsync(new ListInitialDataConfig { GetAccounts = false });
            // Reuses the status bundled with the initial data. When InitialData or its Status is
            // null, UpdateStatus falls back to a fresh fetch.
            await UpdateStatus(InitialData?.Status);
            await base.Initialize();
        }

        protected override async Task SearchFiltersUpdated(AchPosPayDecisionItemFilter filters, bool isCleared = false)
        {
            // BaseMasterSearchableListViewModel modifies SearchModel values
            // Should only be called after local changes are committed. Cache values before calls to "base"!
            var showPrompt = string.IsNullOrEmpty(filters.QuickSearch) && !filters.Decision.Any();
            // showPrompt goes in as the base class's isCleared argument; the incoming isCleared
            // value is not passed on.
            await base.SearchFiltersUpdated(filters, showPrompt);
            // HasNoDecisions is computed, so it has to be raised after the base class has updated
            // the items and the filter.
            OnPropertyChanged(nameof(HasNoDecisions));
        }

        #endregion Private Methods
    }
}
