/*
 * Drives the form that creates or edits a positive-pay issued or voided item. The constructor
 * builds the field validators and binds the group's Pristine value into CanDisappear. Assigning
 * InitialData sets the allowed date range and payee lengths. Initialize ensures an item exists,
 * defaults new ones to Issued, makes Amount required only for issued items, and loads the account
 * choices. Saving validates the group, then calls EditItemAsync or CreateItemAsync. Their
 * completion copies the returned item back, releases the pristine binding, allows the page to
 * close and raises Completed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Shared.Core.Behaviors;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Shared.Core.ViewModels
{
    public class PosPayIssuedItemAddEditViewModel : BaseViewModel
	{
		private readonly IPosPayIssuedItemsService _issuedItemsService;

		private readonly IPosPayAccountService _accountService;

        private readonly IDialogService _dialogService;

		public static readonly BindableProperty IssuedItemProperty = BindableProperty.Create(nameof(IssuedItem), typeof(PosPayIssuedItem), typeof(PosPayIssuedItemAddEditViewModel), default(PosPayIssuedItem), BindingMode.OneWay);

		public PosPayIssuedItem IssuedItem
		{
			get
			{
				return (PosPayIssuedItem)GetValue(IssuedItemProperty);
			}
			set
			{
                SetValue(IssuedItemProperty, value);
			}
		}

		public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(nameof(InitialData), typeof(PosPayInitialData), typeof(PosPayIssuedItemAddEditViewModel), default(PosPayInitialData), BindingMode.OneWay);

		public PosPayInitialData InitialData
		{
			get
			{
				return (PosPayInitialData)GetValue(InitialDataProperty);
			}
			set
			{
                SetValue(InitialDataProperty, value);
			}
		}

		public ICommand SaveIssuedItemCommand { get; set; }

        public ICommand ToggleIssuedItemTypeCommand { get; set; }

		private bool _isEdit;

		/// <summary>
		/// Setting this retitles the page, so IssuedItem must already be non-null, because SetTitle
		/// reads its ItemType.
		/// </summary>
		public bool IsEdit
		{
			get
			{
				return _isEdit;
			}
			set
			{
                SetValue(ref _isEdit, value);
                SetTitle(IssuedItem);
			}
		}

		/// <summary>
		/// Row spacing is 5 on Android and 20 on every other platform.
		/// </summary>
		public double FormRowSpacing => Device.RuntimePlatform == Device.Android ? 5 : 20;

		public SynchronizedObservableCollection<Account> AccountsSource { get; set; } = new SynchronizedObservableCollection<Account>();

		public ValidationGroup FormGroup { get; set; } = new ValidationGroup();

        public FieldValidator AccountValidator { get; set; }

        public FieldValidator CheckNumberValidator { get; set; }

        public FieldValidator AmountValidator { get; set; }

        public FieldValidator ItemDateValidator { get; set; }

        public FieldValidator Payee1Validator { get; set; }

        public FieldValidator Payee2Validator { get; set; }

		public PosPayIssuedItemAddEditViewModel(IPosPayIssuedItemsService issuedItemsService, IPosPayAccountService accountService, IDialogService dialogService)
		{
			_issuedItemsService = issuedItemsService;
			_accountService = accountService;
            _dialogService = dialogService;

			SetupValidation();
		}

		protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// Recomputes limits whenever InitialData is raised, relative to the current local
			// time. For example, MaxDaysPast 30 and MaxDaysFuture 90 allow dates from 30 days ago
			// to 90 days ahead. InitialData must be non-null at that point.
			if (propertyName == nameof(InitialData))
			{
                var minDate = DateTime.Now.AddDays(-InitialData.IssuedItemMaxDaysPast);
                var maxDate = DateTime.Now.AddDays(InitialData.IssuedItemMaxDaysFuture);

                ItemDateValidator.Min = minDate;
                ItemDateValidator.Max = maxDate;

				Payee1Validator.MaxLength = InitialData.IssuedMaxLengthPayee;
				Payee2Validator.MaxLength = InitialData.IssuedMaxLengthPayee;
			}
		}

		private void SetupValidation()
		{
			AccountValidator = new FieldValidator
			{
				Required = true
			};

			// Accepts only digits, up to 12 characters: "001234" passes, "12-34" fails.
			CheckNumberValidator = new FieldValidator()
			{
				Required = true,
				Pattern = "^\\d+$",
				MaxLength = 12
			};

			// Required is only the starting value; Initialize and the type toggle reset it to
			// match the item type.
			AmountValidator = new FieldValidator()
			{
				Required = true,
				Min = 0
			};

			ItemDateValidator = new FieldValidator()
			{
				Required = true
			};

			// The payee validators start without rules; InitialData later supplies their maximum
			// length.
			Payee1Validator = new FieldValidator();
			Payee2Validator = new FieldValidator();

			FormGroup.Add(
				Payee1Validator,
				Payee2Validator,
				CheckNumberValidator,
				CheckNumberValidator,
				AmountValidator,
				AccountValidator,
				ItemDateValidator
			);

			// OneWayToSource writes the group's Pristine state into CanDisappear, so the page may
			// close freely only while the form is untouched.
			var pristineBinding = new Binding(nameof(CanDisappear), source: this, mode: BindingMode.OneWayToSource);

			FormGroup.SetBinding(ValidationGroup.PristineProperty, pristineBinding);

			// The validators are plain auto-properties that raise nothing themselves, so bindings
			// are told about them here.
			OnPropertyChanged(nameof(Payee1Validator));
			OnPropertyChanged(nameof(Payee2Validator));
			OnPropertyChanged(nameof(CheckNumberValidator));
			OnPropertyChanged(nameof(AmountValidator));
			OnPropertyChanged(nameof(AccountValidator));
			OnPropertyChanged(nameof(ItemDateValidator));
		}

		void SetTitle(PosPayIssuedItem item)
		{
			// Only an Issued type id yields "Issued"; any other id, or a null ItemType, is titled
			// as Voided. A new issued item reads "New Issued Item".
			var type = item.ItemType?.Id == PosPayIssuedItemTypeEnum.Issued ? "Issued" : "Voided";

			Title = _isEdit ? $"Edit {type} Item" : $"New {type} Item";
		}

		protected override async Task Initialize()
		{
			await base.Initialize();

			// Keeps an item assigned before initialization, such as one being edited, and creates
			// a blank one otherwise.
			IssuedItem = IssuedItem ?? new PosPayIssuedItem();

			if (!IsEdit)
			{
				// New items default to the Issued type; nothing is set when ItemType is null.
				IssuedItem.ItemType?.SetValue("Id", PosPayIssuedItemTypeEnum.Issued);
			}

			AmountValidator.Required = IssuedItem.ItemType.Id == PosPayIssuedItemTypeEnum.Issued;

			// The item may have changed in place above, so its bindings are refreshed explicitly.
			OnPropertyChanged(nameof(IssuedItem));

			var accounts = await _accountService.GetAccountListAsync(PosPayAccountListType.ManageIssued);

			// In edit mode the item's own account is appended, so its current account is among the
			// choices.
			if (IsEdit && accounts != null)
			{
				accounts.Add(IssuedItem?.Account);
			}

			AccountsSource.AddRange(accounts);
		}

		protected override void SetCommands()
		{
			base.SetCommands();

			SaveIssuedItemCommand = new Command(() =>
			{
				if (!FormGroup.Validate())
				{
					return;
				}

				Action<PosPayIssuedItem> completion = (newItem) => 
				{
					// A null result leaves the form open and bound, with nothing applied.
					if (newItem == null)
                    {
                        return;
                    }

                    // The binding is removed first, so the group's Pristine value no longer writes
                    // into CanDisappear before it is forced to true.
                    FormGroup.RemoveBinding(ValidationGroup.PristineProperty);

					IssuedItem.ApplyFrom(newItem);

					CanDisappear = true;

					RaiseCompleted(newItem);
				};

				if (IsEdit)
				{
					// The call is not awaited; all follow-up happens in the completion callback.
					_issuedItemsService.EditItemAsync(IssuedItem, true, completion);
				}
				else
				{
					_issuedItemsService.CreateItemAsync(IssuedItem, true, completion);
				}
			});

			// Switching type retitles the page and makes Amount required only for Issued.
			ToggleIssuedItemTypeCommand = new Command<PosPayIssuedItemTypeEnum>(type =>
			{
                IssuedItem.ItemType.SetValue("Id", type);

				SetTitle(IssuedItem);

				AmountValidator.Required = type == PosPayIssuedItemTypeEnum.Issued;
			});
        }

	}
}
