/*
 * Backs the add/edit form for a pre-authorization item. The constructor builds five field
 * validators and groups them, and it mirrors the group's pristine flag into CanDisappear.
 * Initialize makes sure PreAuthItem exists and fills the account picker. The save command
 * validates the form, then calls create or edit on the service with a callback that copies the
 * saved result into the item and raises completion. The title is rebuilt from customer settings
 * whenever IsEdit or InitialData changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Behaviors;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class AchPosPayPreAuthItemAddEditViewModel : BaseViewModel
    {
        #region Bindable Properties

        /// <summary>
        /// When editing, the detail view model binds this to its SelectedItem, so a save writes
        /// into the same instance the carousel shows.
        /// </summary>
        public static readonly BindableProperty PreAuthItemProperty = BindableProperty.Create(
            nameof(PreAuthItem),
            typeof(AchPosPayPreAuthItem),
            typeof(AchPosPayPreAuthItemAddEditViewModel),
            null, BindingMode.OneWay);

        public AchPosPayPreAuthItem PreAuthItem
        {
            get => (AchPosPayPreAuthItem)GetValue(PreAuthItemProperty);
            set => SetValue(PreAuthItemProperty, value);
        }

        /// <summary>
        /// Setting this reaches the OnPropertyChanged override below, which rebuilds the title.
        /// </summary>
        public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(
            nameof(InitialData),
            typeof(AchPosPayInitialData),
            typeof(AchPosPayPreAuthItemAddEditViewModel),
            null, BindingMode.OneWay);


        public AchPosPayInitialData InitialData
        {
            get => (AchPosPayInitialData)GetValue(InitialDataProperty);
            set => SetValue(InitialDataProperty, value);
        }

        #endregion Bindable Properties

        #region Public Properties

        public ICommand SavePreAuthItemCommand { get; set; }

        /// <summary>
        /// Filled once, in Initialize.
        /// </summary>
        public SynchronizedObservableCollection<Account> AccountsSource { get; set; } = new SynchronizedObservableCollection<Account>();

        public ValidationGroup FormGroup { get; set; } = new ValidationGroup();

        private bool _isEdit;
        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                // SetTitle runs on every assignment, even when the value does not change.
                SetValue(ref _isEdit, value);
                SetTitle(PreAuthItem);
            }
        }

        /// <summary>
        /// Rows are 5 units apart on Android and 20 on every other platform.
        /// </summary>
        public double FormRowSpacing => Device.RuntimePlatform == Device.Android ? 5 : 20;

        #endregion Public Properties

        #region Validators

        public FieldValidator AccountValidator { get; set; }

        public FieldValidator ExpirationDateValidator { get; set; }

        public FieldValidator CompanyIdValidator { get; set; }

        public FieldValidator CompanyNameValidator { get; set; }

        public FieldValidator MaxLimitValidator { get; set; }

        #endregion Validators

        #region Private Properties

        private readonly IAchPosPayPreAuthService _preAuthService;
        private readonly IAchPosPayAccountService _accountService;
        private readonly IDialogService _dialogService;
        private readonly IDeviceHelper _deviceHelper;
        private readonly ICustomerSettings _customerSettings;

        #endregion Private Properties

        #region Constructors

        /// <summary>
        /// Only stores the services and builds the validators; data loading waits for Initialize.
        /// </summary>
        public AchPosPayPreAuthItemAddEditViewModel(
            IDeviceHelper deviceHelper,
            IAchPosPayPreAuthService preAuthService,
            IAchPosPayAccountService accountService,
            IDialogService dialogService,
            ICustomerSettings customerSettings)
        {
            _deviceHelper = deviceHelper;
            _preAuthService = preAuthService;
            _accountService = accountService;
            _dialogService = dialogService;
            _customerSettings = customerSettings;

            SetupValidation();
        }

        #endregion Constructors

        #region Private Methods

        private void SetupValidation()
        {
            AccountValidator = new FieldValidator { Required = true };
            CompanyIdValidator = new FieldValidator { Required = true, MaxLength = 10 };
            CompanyNameValidator = new FieldValidator { Required = true, MaxLength = 16 };
            // The limit must lie between 0.01 and 999999999.
            MaxLimitValidator = new FieldValidator { Required = true, Min = 0.01, Max = 999999999 };
            // The date window is fixed at construction, running from that moment to 20 years
            // later. A form left open keeps the earlier lower bound.
            ExpirationDateValidator = new FieldValidator { Required = true, Min = DateTime.Now, Max = DateTime.Now.AddYears(20) };

            // Validate on the group succeeds only if all five validators pass.
            FormGroup.Add(CompanyNameValidator, CompanyIdValidator, AccountValidator, MaxLimitValidator, ExpirationDateValidator);

            // Work around to ensure the binding gets set
            var bindControlPristine = new Binding(nameof(CanDisappear)) { Source = this, Mode = BindingMode.OneWayToSource };
            // OneWayToSource pushes the group's Pristine value into CanDisappear; the group never
            // reads CanDisappear back.
            FormGroup.SetBinding(ValidationGroup.PristineProperty, bindControlPristine);

            // Raised so that any view already bound to these properties picks up the new validator
            // instances.
            OnPropertyChanged(nameof(CompanyNameValidator));
            OnPropertyChanged(nameof(CompanyIdValidator));
            OnPropertyChanged(nameof(AccountValidator));
            OnPropertyChanged(nameof(MaxLimitValidator));
            OnPropertyChanged(nameof(ExpirationDateValidator));
        }

        private void SetTitle(AchPosPayPreAuthItem item)
        {
            // If the configured object name is blank, Title is left as it is. A name N gives "Edit
            // N" when IsEdit is true and "New N" otherwise.
            var carouselTitle = _customerSettings.ACHPreAuthObjectName.Name;
            if (string.IsNullOrWhiteSpace(carouselTitle))
            {
                return;
            }

            Title = _isEdit ? $"Edit {carouselTitle}" : $"New {carouselTitle}";
        }

        #endregion Private Methods

        #region Overrides

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Of the property changes, only InitialData triggers a title rebuild here.
            if (propertyName == nameof(InitialData))
            {
                SetTitle(PreAuthItem);
            }
        }

        protected override async Task Initialize()
        {
            await base.Initialize();
            // In add mode no item is bound, so a fresh item is created here.
            PreAuthItem = PreAuthItem ?? new AchPosPayPreAuthItem();
            // Raised even when the value was already set, so bound fields refresh from an existing
            // item.
            OnPropertyChanged(nameof(PreAuthItem));

            var accounts = await _accountService.GetAccountListAsync(AchPosPayAccountListType.ManagePreAuth);
            // In edit mode the item's own account is appended to the service list before the
            // picker is filled.
            if (IsEdit && accounts != null)
            {
                accounts.Add(PreAuthItem?.Account);
            }
            AccountsSource.AddRange(accounts);
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            SavePreAuthItemCommand = new Command(() =>
            {
                // Validate form/group
                if (!FormGroup.Validate())
                    return;

                // Successful Add or Edit Callback
                Action<AchPosPayPreAuthItem> callback = (newItem) =>
                {
                    // A null result applies nothing and leaves the form open.
                    if (newItem == null) return;

                    // Force the binding to update before to skip a double verify message
                    FormGroup.RemoveBinding(ValidationGroup.PristineProperty);
                    // Copies the saved values into the existing instance instead of replacing it,
                    // so in edit mode the detail carousel's object shows the update.
                    PreAuthItem.ApplyFrom(newItem, false);
                    // Lets the page close after a successful save.
                    CanDisappear = true;
                    // Hands the saved item to OnCompleted subscribers; the detail view model reads
                    // it back as args.Callback.
                    RaiseCompleted(newItem);
                };

                // Save
                if (IsEdit)
                {
                    // The service call is not awaited; the result arrives only through the
                    // callback.
                    _preAuthService.EditItemAsync(PreAuthItem, true, callback);
                }
                else
                {
                    _preAuthService.CreateItemAsync(PreAuthItem, true, callback);
                }
            });
        }

        #endregion Overrides
    }
}
