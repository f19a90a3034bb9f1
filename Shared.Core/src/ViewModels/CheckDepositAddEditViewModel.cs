/*
 * Drives the form that creates or edits one check deposit. The location and account validators sit
 * in FormGroup, and the group's Pristine state is pushed into CanDisappear. A notification for
 * AddCustomFieldCommand, raised in Initialize once CheckDeposit exists, hands each custom field to
 * that command and adds the field's validator to the group. Save validates the group, then calls
 * the service's edit or create. Delete first asks for confirmation. Both pass a callback that
 * unbinds Pristine, copies the returned deposit into CheckDeposit, sets CanDisappear and raises
 * completion.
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
using Shared.Core.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Shared.Core.ViewModels
{
	public class CheckDepositAddEditViewModel : BaseViewModel
	{
		private readonly IDialogService _dialogService;
		private readonly IDeviceHelper _deviceHelper;
		private readonly ICheckDepositService _checkDepositService;

		public static readonly BindableProperty CheckDepositProperty = BindableProperty.Create(
			propertyName: "CheckDeposit",
			returnType: typeof(CheckDeposit),
			declaringType: typeof(CheckDepositAddEditViewModel),
			defaultValue: null,
			defaultBindingMode: BindingMode.OneWay);

		public CheckDeposit CheckDeposit
		{
			get { return (CheckDeposit) GetValue(CheckDepositProperty); }
			set { SetValue(CheckDepositProperty, value); }
		}

		public static readonly BindableProperty AddCustomFieldCommandProperty = BindableProperty.Create(
			propertyName: "AddCustomFieldCommand",
			returnType: typeof(ICommand),
			declaringType: typeof(CheckDepositAddEditViewModel),
			defaultValue: null,
			defaultBindingMode: BindingMode.OneWay);

		public ICommand AddCustomFieldCommand
		{
			get { return (ICommand) GetValue(AddCustomFieldCommandProperty); }
			set { SetValue(AddCustomFieldCommandProperty, value); }
		}

		public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(
			propertyName: "InitialData",
			returnType: typeof(CheckDepositInitialData),
			declaringType: typeof(CheckDepositAddEditViewModel),
			defaultValue: null,
			defaultBindingMode: BindingMode.OneWay);

		public CheckDepositInitialData InitialData
		{
			get { return (CheckDepositInitialData) GetValue(InitialDataProperty); }
			set { SetValue(InitialDataProperty, value); }
		}

		public ICommand SaveCheckDepositCommand { get; set; }
		public ICommand DeleteCheckDepositCommand { get; set; }

		public double FormRowSpacing => Device.RuntimePlatform == Device.Android ? 5 : 20;

		public FieldValidator AccountValidator { get; set; }
		public FieldValidator LocationValidator { get; set; }
		public FieldValidator CustomField1Validator { get; set; }
		public FieldValidator CustomField2Validator { get; set; }
		public SynchronizedObservableCollection<Location> LocationsSource { get; set; } = new SynchronizedObservableCollection<Location>();

		public ValidationGroup FormGroup { get; set; } = new ValidationGroup();

		public CheckDepositAddEditViewModel(ICheckDepositService checkDepositService, IDeviceHelper deviceHelper, IDialogService dialogService)
		{
			_deviceHelper = deviceHelper;
			_dialogService = dialogService;
			_checkDepositService = checkDepositService;
			SetupValidation();
		}

		private void SetupValidation()
		{
			LocationValidator = new FieldValidator()
			{
				Required = true
			};

			AccountValidator = new FieldValidator()
			{
				Required = true
			};

			CustomField1Validator = new FieldValidator()
			{
				Required = false
			};

			CustomField2Validator = new FieldValidator()
			{
				Required = false
			};

			// Only the two required validators join the group here. Custom field validators are
			// added per field in AddCustomFields, so Validate on save covers them too.
			FormGroup.Add(new FieldValidator[]
			{
				LocationValidator,
				AccountValidator
			});
			// OneWayToSource sends every change of the group's Pristine into this view model's
			// CanDisappear, and never the other way. The save and delete callbacks remove this
			// binding before forcing CanDisappear to true, so later Pristine changes cannot
			// overwrite it.
			FormGroup.SetBinding(ValidationGroup.PristineProperty, new Binding("CanDisappear", BindingMode.Default)
			{
				Source = this,
				Mode = BindingMode.OneWayToSource
			});
			// The validators are plain auto-properties with no notification of their own, so they
			// are announced here. None of these names match a branch of the OnPropertyChanged
			// override.
			OnPropertyChanged(nameof(LocationValidator));
			OnPropertyChanged(nameof(AccountValidator));
			OnPropertyChanged(nameof(CustomField1Validator));
			OnPropertyChanged(nameof(CustomField2Validator));
		}

		/// <summary>
		/// Gives "Deposit Detail" in edit mode and "New Deposit" in any other mode. It runs
		/// whenever Mode changes.
		/// </summary>
		private void SetTitle()
		{
			var typeString = "Deposit";
			if (string.IsNullOrWhiteSpace(typeString))
			{
				return;
			}

			Title = Mode == ActionMode.Edit
				? string.Format("{0} Detail", typeString)
				: string.Format("New {0}", typeString);
		}

		/// <summary>
		/// Sets each field's Value to null but keeps the field objects and their validators in
		/// place.
		/// </summary>
		private void ClearCustomFields(ICollection<CustomField> fields)
		{
			foreach (var field in fields)
			{
				field.Value = null;
			}
		}

		/// <summary>
		/// Runs base setup first, then makes sure CheckDeposit is not null. The
		/// AddCustomFieldCommand notification that follows reaches the branch that reads
		/// CheckDeposit.CustomFields, so this order matters.
		/// </summary>
		protected override async Task Initialize()
		{
			await base.Initialize();
			CheckDeposit = CheckDeposit ?? new CheckDeposit();
			// Notifies even when CheckDeposit already held a value and so was not changed by the
			// line above.
			OnPropertyChanged(nameof(CheckDeposit));
			OnPropertyChanged(nameof(AddCustomFieldCommand));
		}

		/// <summary>
		/// A field is added only when the command is set and accepts it. Its Validation joins
		/// FormGroup before the command runs, so a form built from the field already has that
		/// validator registered.
		/// </summary>
		private void AddCustomFields(ICollection<CustomField> fields)
		{
			foreach (var customField in fields)
			{
				if (AddCustomFieldCommand != null && AddCustomFieldCommand.CanExecute(customField))
				{
					FormGroup.Add(customField.Validation);
					AddCustomFieldCommand.Execute(customField);
				}
			}
		}

		private void ClearImages(CheckDeposit deposit)
		{
			// Null items and null image lists are skipped instead of throwing.
			foreach (var item in deposit.Items.Items)
			{
				item?.Images?.Clear();
			}
		}

		protected override void SetCommands()
		{
			base.SetCommands();

			// Nothing happens unless the user confirms. IsBusy and the spinner surround only the
			// awaited service call.
			DeleteCheckDepositCommand = new Command<CheckDeposit>(async item =>
			{
				var confirm = await _dialogService.DisplayAlert(string.Empty,
					string.Format(CheckDepositStrings.ItemDeleteConfirmation, "deposit"), "Confirm", "Cancel");
				if (confirm)
				{
					IsBusy = true;
					_layoutManager.ShowSpinner();
					await _checkDepositService.DeleteDepositAsync(item, true, newItem =>
					{
						// A null replacement from the service leaves the form, the binding and
						// CanDisappear as they were.
						if (newItem == null)
						{
							return;
						}

						FormGroup.RemoveBinding(ValidationGroup.PristineProperty);
						CheckDeposit.ApplyFrom(newItem);
						CanDisappear = true;
						RaiseCompleted(newItem);
					});
					_layoutManager.HideSpinner();
					IsBusy = false;
				}
			});

			SaveCheckDepositCommand = new Command<CheckDeposit>(async item =>
			{
				// An invalid form returns before IsBusy or the spinner are set, so no spinner is
				// left showing.
				if (!FormGroup.Validate())
				{
					return;
				}
				
				IsBusy = true;
				_layoutManager.ShowSpinner();
				// Shared by edit and create. A null result from the service leaves the form open
				// and still bound.
				Action<CheckDeposit> onSaved = newItem =>
				{
					if (newItem == null)
					{
						return;
					}

					FormGroup.RemoveBinding(ValidationGroup.PristineProperty);
					CheckDeposit.ApplyFrom(newItem);
					CanDisappear = true;
					RaiseCompleted(newItem);
				};
				if (Mode == ActionMode.Edit)
				{
					await _checkDepositService.EditDepositAsync(CheckDeposit, true, onSaved);
				}
				else
				{
					// After a successful create, the custom field values in InitialData are
					// cleared so the next new deposit starts empty. InitialData must not be null
					// at this point.
					var newItem = await _checkDepositService.CreateDepositAsync(CheckDeposit, true, onSaved);
					if (newItem != null)
					{
						ClearCustomFields(InitialData.CustomFields);
					}
				}
				_layoutManager.HideSpinner();
				IsBusy = false;
			});
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			if (propertyName == nameof(InitialData))
			{
				// AddRange appends without clearing first, so each assignment adds its locations
				// to those already in the list.
				LocationsSource.AddRange(InitialData.Locations);
			}
			else if (propertyName == nameof(Mode))
			{
				SetTitle();
			}
			else if (propertyName == nameof(AddCustomFieldCommand) && CheckDeposit != null)
			{
				// In create mode the deposit takes its custom fields from InitialData, and each
				// field starts out marked valid. In edit mode the deposit keeps its own fields.
				if (Mode == ActionMode.Create)
				{
					CheckDeposit.CustomFields = InitialData.CustomFields;
					CheckDeposit.CustomFields.ForEach(field => field.Valid = true);
				}
				AddCustomFields(CheckDeposit.CustomFields);
			}
		}
	}
}
