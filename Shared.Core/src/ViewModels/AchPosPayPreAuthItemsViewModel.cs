/*
 * Drives the list of ACH positive-pay pre-authorization items, grouped under each item's account
 * full name. The constructor stores the services and calls Setup, which installs an empty filter
 * and starts a 30-second status refresh that stops once the view model is disposed. Initialize
 * loads initial data with accounts, picks the plural item name, and applies the bundled status.
 * When the filter bar is off and there are more than 30 accounts, it fills AccountsSource, makes
 * the account filter required and raises AccountsIntialized. Only then does it hand over to base
 * initialization.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using Autofac;
using Shared.Core.Models;
using Shared.Core.Helpers;
using Shared.Core.Models.Enums;
using Shared.Core.Interfaces;
using System.Windows.Input;
using Xamarin.Forms.Xaml;


namespace Shared.Core.ViewModels
{
	public class AchPosPayPreAuthItemsViewModel : BaseMasterSearchableListViewModel<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter>
	{
		/// <summary>
		/// One-way bindable backing store for AddPreAuthItemCommand, null until something assigns a
		/// command.
		/// </summary>
		public static readonly BindableProperty AddPreAuthItemCommandProperty = BindableProperty.Create(nameof(AddPreAuthItemCommand), typeof(ICommand), typeof(AchPosPayPreAuthItemsViewModel), default(ICommand), BindingMode.OneWay, null, null, null, null);

		public ICommand AddPreAuthItemCommand
		{
			get
			{
				return (ICommand)GetValue(AddPreAuthItemCommandProperty);
			}
			set
			{
				SetValue(AddPreAuthItemCommandProperty, value);
			}
		}

		private readonly IAchPosPayService _posPayService;

		private int _remainingCount;

		public int RemainingCount
		{
			get
			{
				return _remainingCount;
			}
			set
			{
				SetValue(ref _remainingCount, value);
			}
		}

		private readonly IAchPosPayPreAuthService _preAuthService;

		private readonly IAchPosPayAccountService _accountService;

		private readonly ICustomerSettings _customerSettings;

		private AchPosPayInitialData _initialData;

		public AchPosPayInitialData InitialData
		{
			get
			{
				return _initialData;
			}
			set
			{
				// Raises PropertyChanged only when a different reference is assigned, so
				// re-setting the same object is silent.
				if (_initialData != value)
				{
					_initialData = value;
					OnPropertyChanged(nameof(InitialData));
				}
			}
		}

		private AchPosPayStatus _status;

		public AchPosPayStatus Status
		{
			get
			{
				return _status;
			}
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
		/// Groups list items by their account's full name; a null item or a null Account gives a
		/// null key.
		/// </summary>
		protected override Func<AchPosPayPreAuthItem, string> GroupedKey => k => k?.Account?.FullName;

		private string _pluralName;

		public string PluralItemName
		{
			get
			{
				return _pluralName;
			}
			set
			{
				if (_pluralName != value)
				{
					_pluralName = value;
					OnPropertyChanged(nameof(PluralItemName));
				}
			}
		}

		public Account Account { get; set; }

		public ICommand AddItemCommand { get; set; }

		public ICommand SearchCommand { get; set; }

		public SynchronizedObservableCollection<Account> AccountsSource { get; set; } = new SynchronizedObservableCollection<Account>();

		/// <summary>
		/// Raised by Initialize after AccountsSource has been filled, with null event args.
		/// </summary>
		public EventHandler AccountsIntialized;

		public AchPosPayPreAuthItemsViewModel(IAchPosPayPreAuthService preAuthService, IAchPosPayService posPayService, IDeviceHelper deviceHelper, IAchPosPayAccountService accountService, ICustomerSettings customerSettings) : base(preAuthService, deviceHelper)
		{
			_preAuthService = preAuthService;
			_posPayService = posPayService;
			_accountService = accountService;
			_customerSettings = customerSettings;

			Setup();
		}

		/// <summary>
		/// Uses the supplied status, or fetches one from the service when none is given. If the
		/// result is null, RemainingCount keeps its previous value; otherwise it becomes the
		/// in-review pre-auth count.
		/// </summary>
		private async Task UpdateStatus(AchPosPayStatus status = null)
		{
			Status = status ?? await _posPayService.GetStatusAsync();

			if (Status == null)
				return;

			RemainingCount = Status.InReviewPreauthsCount;
		}

		/// <summary>
		/// Replaces Title only when the configured plural name has visible text; blank or
		/// whitespace leaves the current title.
		/// </summary>
		void SetTitle()
		{
			var plural = _customerSettings.ACHPreAuthObjectName.PluralName;

			if (!string.IsNullOrWhiteSpace(plural))
				Title = plural;
		}

		protected override async Task Initialize()
		{

			// Asks for accounts as well, because the account picker below is filled from
			// ManagePreAuthorizationAccounts.
			InitialData = await _posPayService.GetInitialDataAsync(new ListInitialDataConfig() { GetAccounts = true });

			PluralItemName = _customerSettings.ACHPreAuthObjectName.PluralName;

			// Falls back to "items" when the customer setting is null, empty or whitespace.
			if (String.IsNullOrWhiteSpace(PluralItemName))
			{
				PluralItemName = "items";
			}

			// Reuses the status bundled in the initial data; if InitialData or its Status is null,
			// UpdateStatus fetches it separately.
			await UpdateStatus(InitialData?.Status);

			// The account picker is used only without the filter bar and with more than 30
			// accounts. For example, 31 accounts are all copied and the filter requires an
			// account; with 30, nothing is added and the flag stays unset.
			if (!_customerSettings.EnableACHPreAuthFilterBar)
			{
				if (InitialData.ManagePreAuthorizationAccounts != null
					&& InitialData.ManagePreAuthorizationAccounts.Count > 30)
				{
					for (int i = 0; i < InitialData.ManagePreAuthorizationAccounts.Count; i++)
					{
						var account = InitialData.ManagePreAuthorizationAccounts[i];
						// Each copy carries only Key, Name and Number from the source account.
						AccountsSource.Add(new Account()
						{
							Key = account.Key,
							Name = account.Name,
							Number = account.Number
						});
					}

					SearchModel.Filter.RequireAccountFilter = true;
					AccountsIntialized?.Invoke(this, null);
				}
			}

			// Runs last, so the base initialization already sees RequireAccountFilter and the
			// filled AccountsSource.
			await base.Initialize();
		}

		private void Setup()
		{
			// Each 30-second tick refreshes the status. Returning false after disposal stops the
			// timer; returning true keeps it repeating.
			Device.StartTimer(new TimeSpan(0, 0, 30), () =>
			 {
				 if (DidDispose)
					 return false;

				 UpdateStatus();

				 return true;
			 });

			// Runs from the constructor, so Filter exists before Initialize sets
			// RequireAccountFilter on it.
			SearchModel.Filter = new AchPosPayPreAuthItemFilter();
		}

		protected override async Task SearchFiltersUpdated(AchPosPayPreAuthItemFilter filters, bool isCleared = false)
		{
			// Ignores the incoming isCleared and recomputes it. Filters count as cleared when
			// QuickSearch is null or empty and no Status entries are selected; any status toggle
			// makes it false.
			await base.SearchFiltersUpdated(filters, string.IsNullOrEmpty(filters.QuickSearch) && !filters.Status.Any());
		}
	}
}
