/*
 * Drives the add, edit and delete screen for one check deposit item and its front and back check
 * images in Xamarin.Forms. Initialize makes sure an item exists and, in edit mode, LoadItemContext
 * reloads it from ICheckDepositService and starts background fetches of both images.
 * OnPropertyChanged registers the item's custom fields once loading has finished and the view has
 * supplied AddCustomFieldCommand. The capture command opens a CameraPage whose Completed event
 * feeds OnImageCaptured. Save and delete commands validate FormGroup and then call
 * ActionCheckDepositItem, which picks delete, edit or create and raises Completed through a
 * callback given to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Behaviors;
using Shared.Core.Extensions;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Pages;
using Shared.Core.Resources;
using Shared.Core.Services;
using Xamarin.Forms;

namespace Shared.Core.ViewModels {

    public class CheckDepositItemAddEditViewModel : BaseViewModel {

        #region Bindable Properties 

	    /// <summary>
	    /// The item being shown; Initialize replaces a null value with a new CheckDepositItem, so
	    /// later code reads Images and Actions without null checks.
	    /// </summary>
	    public static readonly BindableProperty CheckDepositItemProperty = BindableProperty.Create("CheckDepositItem", typeof(CheckDepositItem), typeof(CheckDepositItemAddEditViewModel), null, BindingMode.OneWay);
	    public CheckDepositItem CheckDepositItem {
			get { return (CheckDepositItem)GetValue(CheckDepositItemProperty); }
			set { SetValue(CheckDepositItemProperty, value); }
	    }

	    public static readonly BindableProperty CheckDepositProperty = BindableProperty.Create("CheckDeposit", typeof(CheckDeposit), typeof(CheckDepositItemAddEditViewModel), null, BindingMode.OneWay);
	    public CheckDeposit CheckDeposit {
			get { return (CheckDeposit)GetValue(CheckDepositProperty); }
			set { SetValue(CheckDepositProperty, value); }
	    }

	    /// <summary>
	    /// Supplied by the view. Because BindableObject.SetValue raises OnPropertyChanged,
	    /// assigning it also reaches the override below and can trigger AddCustomFields.
	    /// </summary>
	    public static readonly BindableProperty AddCustomFieldCommandProperty = BindableProperty.Create("AddCustomFieldCommand", typeof(ICommand), typeof(CheckDepositItemAddEditViewModel), null, BindingMode.OneWay);
	    public ICommand AddCustomFieldCommand {
			get { return (ICommand)GetValue(AddCustomFieldCommandProperty); }
			set { SetValue(AddCustomFieldCommandProperty, value); }
	    }
        /// <summary>
        /// Only fields whose command accepts them are registered, and each field's validator joins
        /// FormGroup before the command runs, so Validate covers it from then on.
        /// </summary>
        private void AddCustomFields(ICollection<CustomField> fields)
        {
            foreach (var field in fields)
            {
                if (AddCustomFieldCommand != null && AddCustomFieldCommand.CanExecute(field))
                {
                    FormGroup.Add(field.Validation);
                    AddCustomFieldCommand.Execute(field);
                }
            }
        }
        /// <summary>
        /// Resets each field's value but leaves its validator in FormGroup.
        /// </summary>
        private void ClearCustomFields(ICollection<CustomField> fields)
        {
            foreach (var field in fields)
                field.Value = null;
        }

	    public static readonly BindableProperty IsBatchProperty = BindableProperty.Create("IsBatch", typeof(bool), typeof(CheckDepositItemAddEditViewModel), false, BindingMode.OneWay);
	    public bool IsBatch {
			get { return (bool)GetValue(IsBatchProperty); }
			set { SetValue(IsBatchProperty, value); }
	    }

	    public static readonly BindableProperty ParentCallbackProperty = BindableProperty.Create("ParentCallback", typeof(Action<CheckDeposit>), typeof(CheckDepositItemAddEditViewModel), null, BindingMode.OneWay);
	    public Action<CheckDeposit> ParentCallback {
			get { return (Action<CheckDeposit>)GetValue(ParentCallbackProperty); }
			set { SetValue(ParentCallbackProperty, value); }
	    }

		/// <summary>
		/// Set true by LoadItemContext before the front fetch starts and set false on the main
		/// thread when FetchImage finishes, including after a failure or when there is no image.
		/// </summary>
		public static readonly BindableProperty IsLoadingFrontImageProperty = BindableProperty.Create("IsLoadingFrontImage", typeof(bool), typeof(CheckDepositItemAddEditViewModel), false, BindingMode.OneWay);
		public bool IsLoadingFrontImage {
			get { return (bool)GetValue(IsLoadingFrontImageProperty); }
			set {
				SetValue(IsLoadingFrontImageProperty, value);
				OnPropertyChanged(nameof(IsLoadingFrontImage));
			}
		}

		public static readonly BindableProperty IsLoadingBackImageProperty = BindableProperty.Create("IsLoadingBackImage", typeof(bool), typeof(CheckDepositItemAddEditViewModel), false, BindingMode.OneWay);
		public bool IsLoadingBackImage {
			get { return (bool)GetValue(IsLoadingBackImageProperty); }
			set {
				SetValue(IsLoadingBackImageProperty, value);
				OnPropertyChanged(nameof(IsLoadingBackImage));
			}
		}

		/// <summary>
		/// True only when the loaded item is invalid and has at least one validation message.
		/// </summary>
		public static readonly BindableProperty HasValidationMessageProperty = BindableProperty.Create("HasValidationMessage", typeof(bool), typeof(CheckDepositAddEditViewModel), false, BindingMode.OneWay);
		public bool HasValidationMessage {
			get { return (bool)GetValue(HasValidationMessageProperty); }
			set { SetValue(HasValidationMessageProperty, value); }
		}

        #endregion

		#region Instance Properties

	    /// <summary>
	    /// Image data shown for the front face. Any change, even to null, sets CheckImagesPopulated
	    /// through the OnPropertyChanged override.
	    /// </summary>
	    private string _checkImageFront;
		public string CheckImageFront {
			get { return _checkImageFront; }
			set {
				if (_checkImageFront != value) {
					_checkImageFront = value;
					OnPropertyChanged(nameof(CheckImageFront));
				}
			}
		}

		private string _checkImageBack;
		public string CheckImageBack {
			get { return _checkImageBack; }
			set {
				if (_checkImageBack != value) {
					_checkImageBack = value;
					OnPropertyChanged(nameof(CheckImageBack));
				}
			}
		}

		/// <summary>
		/// Only ever set to true in this class, by the OnPropertyChanged override.
		/// </summary>
		private bool _checkImagesPopulated;
		public bool CheckImagesPopulated {
			get { return _checkImagesPopulated; }
			set { SetValue(ref _checkImagesPopulated, value); }
		}

        /// <summary>
        /// Set true at the end of Initialize; it gates AddCustomFields so custom fields are read
        /// only after the item has been loaded.
        /// </summary>
        private bool _didLoadItemContext;
        public bool DidLoadItemContext
        {
            get { return _didLoadItemContext; }
            set { SetValue(ref _didLoadItemContext, value); }
        }

        /// <summary>
        /// True when the loaded Amount equals ValidatedAmount; for example, 100 and 100 gives true,
        /// while 100 and 90 gives false.
        /// </summary>
        private bool _hasValidAmount;
        public bool HasValidAmount
        {
            get { return _hasValidAmount; }
            set { SetValue(ref _hasValidAmount, value); }
        }

        public ICommand SaveCheckDepositItemCommand{ get; set; }

        public ICommand ClearImageFrontCacheCommand { get; set; }
        public ICommand ClearImageBackCacheCommand { get; set; }
		public ICommand SaveAndNewCheckDepositItemCommand { get;set; }
        public ICommand DeleteCheckDepositItemCommand { get;set; }
		public ICommand CaptureCheckImageCommand { get;set; }

		/// <summary>
		/// Row spacing is 5 on Android and 20 on every other platform.
		/// </summary>
		public double FormRowSpacing =>  Device.RuntimePlatform == Device.Android ? 5 : 20;

        public FieldValidator AccountValidator { get; set; }
        public FieldValidator AmountValidator { get; set; }
        public FieldValidator CheckFrontValidator { get; set; }
        public FieldValidator CheckBackValidator { get; set; }
		/// <summary>
		/// Holds the four built-in validators plus every custom field validator added later.
		/// </summary>
		public ValidationGroup FormGroup { get; set; } = new ValidationGroup();
		
		/// <summary>
		/// Stores the services first and then builds the validators, so FormGroup is filled before
		/// any binding reads it.
		/// </summary>
		public CheckDepositItemAddEditViewModel (ICheckDepositService checkDepositService, IDeviceHelper deviceHelper, IDialogService dialogService) {
			_deviceHelper = deviceHelper;
			_dialogService = dialogService;
			_checkDepositService = checkDepositService;

			SetupValidation();
		}

		/// <summary>
		/// Builds four required validators; the amount validator also sets Min to 0.
		/// </summary>
		private void SetupValidation()
		{
			AccountValidator = new FieldValidator
			{
				Required = true
			};
			AmountValidator = new FieldValidator()
			{
				Required = true,
				Min = 0
			};
            CheckFrontValidator = new FieldValidator()
            {
                Required = true
            };
            CheckBackValidator = new FieldValidator()
            {
                Required = true
            };
			FormGroup.Add(AmountValidator, AccountValidator, CheckFrontValidator, CheckBackValidator);

			// The OneWayToSource binding pushes FormGroup's Pristine state into CanDisappear.
			// postDataChange removes this binding before it sets CanDisappear true, so the binding
			// cannot overwrite that value later.
			var binding = new Binding("CanDisappear", BindingMode.OneWayToSource, source: this);
			FormGroup.SetBinding(ValidationGroup.PristineProperty, binding);

            // Raised explicitly so that bindings created before these validators existed pick up
            // the new instances.
            OnPropertyChanged(nameof(AmountValidator));
            OnPropertyChanged(nameof(AccountValidator));
            OnPropertyChanged(nameof(CheckFrontValidator));
            OnPropertyChanged(nameof(CheckBackValidator));
		}

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the view's cache commands when they can execute, then clears the display strings
        /// and the item's image list. Setting the strings to null still marks CheckImagesPopulated
        /// true.
        /// </summary>
        private void ClearCheckImageCache()
	    {
	        if (ClearImageFrontCacheCommand != null && ClearImageFrontCacheCommand.CanExecute(null))
	            ClearImageFrontCacheCommand.Execute(null);
            if (ClearImageBackCacheCommand != null && ClearImageBackCacheCommand.CanExecute(null))
	            ClearImageBackCacheCommand.Execute(null);
            CheckImageFront = null;
		    CheckImageBack = null;
            CheckDepositItem?.Images?.Clear();
	    }

		/// <summary>
		/// Edit mode gives "Deposit Item Detail"; every other mode gives "New Deposit Item".
		/// </summary>
		private void SetTitle ()
		{
	        var localizedValue = "Deposit Item";
	        if (String.IsNullOrWhiteSpace(localizedValue))
	            return;
	            
			Title = Mode == ActionMode.Edit ? $"{localizedValue} Detail" : $"New {localizedValue}";
		}

		/// <summary>
		/// Moves the first image of each face into the display properties and nulls the model
		/// copy's Data. Images must not be null.
		/// </summary>
		private void RenderCheckImages ()
		{
			// front
            var front = CheckDepositItem.Images.FirstOrDefault(x => x.Face == ImageFace.Front);
			if (front != null)
			{
				CheckImageFront = front.Data;
				front.Data = null;
			}

			// back
            var back = CheckDepositItem.Images.FirstOrDefault(x => x.Face == ImageFace.Back);
			if (back != null)
			{
				CheckImageBack = back.Data;
				back.Data = null;
			}

		}

		/// <summary>
		/// Edit mode reloads the item before DidLoadItemContext is set, so custom fields come from
		/// the server copy.
		/// </summary>
		protected override async Task Initialize ()
		{
			await base.Initialize();

		    // A notification is raised even when the instance is unchanged, so bindings refresh.
		    CheckDepositItem = CheckDepositItem ?? new CheckDepositItem();
		    OnPropertyChanged(nameof(CheckDepositItem));

            if (Mode == ActionMode.Edit)
				await LoadItemContext();
			
			DidLoadItemContext = true;
		}

		/// <summary>
		/// ApplyFrom copies into the existing instance, so bindings keep the same object. The
		/// spinner is hidden before the images arrive, because both fetches run without being
		/// awaited.
		/// </summary>
		private async Task LoadItemContext ()
		{
			_layoutManager.ShowSpinner();
            var item = await _checkDepositService.GetDepositItemAsync(CheckDepositItem, false);
            
            CheckDepositItem.ApplyFrom(item);
		    HasValidAmount = CheckDepositItem.Amount == CheckDepositItem.ValidatedAmount;
		    // A null ValidationMessages makes the lifted comparison false, so no message is
		    // flagged.
		    HasValidationMessage = !CheckDepositItem.Valid && CheckDepositItem.ValidationMessages?.Count > 0;

            _layoutManager.HideSpinner();
            IsLoadingFrontImage = true;
            FetchImage(ImageFace.Front, item);
            
            IsLoadingBackImage = true;
            FetchImage(ImageFace.Back, item);

            // Lets the page close after loading even though the Pristine binding also feeds
            // CanDisappear.
            CanDisappear = true;
		  
		}


        /// <summary>
        /// Runs off the UI thread. It finds the item's image for this face, downloads it by Key and
        /// keeps the data on the model image too. Any exception leaves data null. The property
        /// updates go back to the main thread because they drive the view.
        /// </summary>
        private void FetchImage (ImageFace side, CheckDepositItem item)
        {
            Task.Run(async () =>
            {
                // Fetch image in background
                string data = null;
                try {
                    var itemImage = item?.Images?.FirstOrDefault(x => x.Face == side);
                    if (itemImage != null) {
                        var imageAtSide = await _checkDepositService.GetDepositImageAsync(itemImage.Key);
                        itemImage.Data = imageAtSide?.Data;
                        data = itemImage.Data;
                    }
                } catch (Exception) {
                    data = null;
                }
                // Bring back to Main thread to update view
                Device.BeginInvokeOnMainThread(() => {
                    if (side == ImageFace.Front) {
                        CheckImageFront = data;
                        IsLoadingFrontImage = false;
                    } else {
                        CheckImageBack = data;
                        IsLoadingBackImage = false;
                    }
                });
            });
        }

	    /// <summary>
	    /// The handler unsubscribes first, so the CameraPage cannot fire it again, even when the
	    /// result is null.
	    /// </summary>
	    private async void OnImageCaptured (object sender, CheckImageCapturedEventArgs e) {
            (sender as CameraPage).Completed -= OnImageCaptured;
            if (e == null)
                return;
            
            // Reuses the image already stored for this face, or creates a new one tied to the
            // item's Key.
            var existingImage = CheckDepositItem.Images.FirstOrDefault(x => x.Face == e.Face);
            var itemImage = existingImage ?? new ItemImage {Face = e.Face, ItemKey = CheckDepositItem?.Key};
            itemImage.Data = e.EncodedImage;

            // In edit mode an image with a Key is edited and one without a Key is created and
            // added to Images if it was new. In create mode the image is only added locally. A
            // null result from the service skips the display update below.
            if (Mode == ActionMode.Edit) {
                if (itemImage.Key != null) {
                    itemImage = await _checkDepositService.EditImageAsync(itemImage);
                } else {
                    itemImage = await _checkDepositService.CreateImageAsync(itemImage);
                    if (existingImage == null)
                        CheckDepositItem.Images.AddIfNotNull(itemImage);
                }
             } else {
                if (existingImage == null)
                    CheckDepositItem.Images.AddIfNotNull(itemImage);
            }
	        
	        if (itemImage != null) {
	            if (e.Face == ImageFace.Front)
                    CheckImageFront = itemImage.Data;
                else
                    CheckImageBack = itemImage.Data;
	        }
         
            // Restores portrait orientation once the capture has been handled.
            _layoutManager.SetOrientation(DeviceOrientation.Portrait, false);
        }
                
		/// <summary>
		/// Because bindable property setters call this method too, bindable and plain properties
		/// both pass through this switch.
		/// </summary>
		protected override void OnPropertyChanged ([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			switch (propertyName) {
				case nameof(CheckImageFront):
				case nameof(CheckImageBack):
					CheckImagesPopulated = true;
					break;
				case nameof(Mode):
					SetTitle ();
					break;
                // Covers both orders: the command arriving after loading, or loading finishing
                // after the command was set.
                case nameof(AddCustomFieldCommand):
                case nameof(DidLoadItemContext):
                    if (DidLoadItemContext)
                        AddCustomFields(CheckDepositItem?.CustomFields);
                    break;
			}
		}

		/// <summary>
		/// Shows the spinner and sets IsBusy for the whole call. postDataChange is handed to the
		/// service, and a null item tells it that nothing changed.
		/// </summary>
		private async Task<CheckDepositItem> ActionCheckDepositItem (ActionMethod action = ActionMethod.Save)
		{
			IsBusy = true;
			_layoutManager.ShowSpinner();
                
			Action<CheckDepositItem> postDataChange = (CheckDepositItem newItem) => {
				if (newItem == null) 
					return;
                
                FormGroup.RemoveBinding(ValidationGroup.PristineProperty);
				CheckDepositItem.ApplyFrom(newItem);
				CanDisappear = true;

                RaiseCompleted(new CheckDepositItemAddEditEventArgs
                {
                    Action = action,
                    Deposit = CheckDeposit,
                    Item = newItem
                });
                IsBusy = false;
			};

            // The parent deposit's Key is copied before every action, so a delete or create is
            // sent with the current deposit.
            CheckDepositItem.DepositKey = CheckDeposit?.Key;
            CheckDepositItem item = null;
            if (action == ActionMethod.Delete) {
                item = await _checkDepositService.DeleteDepositItemAsync(CheckDepositItem, true, postDataChange);
			} else if (Mode == ActionMode.Edit) {
				// In edit mode the images were already saved one by one by OnImageCaptured, so the
				// item is sent with an empty image list.
				CheckDepositItem.Images.Clear();
                item = await _checkDepositService.EditDepositItemAsync(CheckDepositItem, true, postDataChange);
			} else {
                item = await _checkDepositService.CreateDepositItemAsync(CheckDepositItem, true, postDataChange);
            }

            // The image cache and display are cleared only when the service returned an item.
            if (item != null)
                ClearCheckImageCache();

            _layoutManager.HideSpinner();
            IsBusy = false;
                
			return item;
		}


		private readonly IDialogService _dialogService;
		private readonly IDeviceHelper _deviceHelper;
		private readonly ICheckDepositService _checkDepositService;

        #endregion

        #region Commands

        /// <summary>
        /// Builds the capture, delete, save and save-and-new commands.
        /// </summary>
        protected override void SetCommands ()
		{
			base.SetCommands ();
			
		    // Capture is ignored unless the item's Actions include CanUpdateItems and Mode shares
		    // a flag with EditOrCreate.
		    CaptureCheckImageCommand = new Command<ImageFace>(async face => {
		        if (!CheckDepositItem.Actions.HasFlag(CheckDepositItemPermission.CanUpdateItems)
		            || (Mode & ActionMode.EditOrCreate) == ActionMode.None)
		            return;
		        
		        var camera = new CameraPage {Face = face};
		        camera.Completed += OnImageCaptured;
                
		        await _layoutManager.LoadContentPanel(camera);
		    });
            
            // Deletes only after the user confirms the dialog.
            DeleteCheckDepositItemCommand = new Command<CheckDepositItem> (async item => {
                if (await _dialogService.DisplayAlert(string.Empty, string.Format(CheckDepositStrings.ItemDeleteConfirmation, "item"), "Confirm", "Cancel", true))
                    await ActionCheckDepositItem(ActionMethod.Delete);
			});

			// Saving stops when any validator in FormGroup, including the custom field validators,
			// fails.
			SaveCheckDepositItemCommand = new Command<CheckDepositItem>(async item => {
				if (!FormGroup.Validate())
                    return;

				await ActionCheckDepositItem();
			});

			// Same as save, except that SaveAndNew is passed on in the Completed event args.
			SaveAndNewCheckDepositItemCommand = new Command<CheckDepositItem>(async item => {
				if (!FormGroup.Validate())
					return;
				await ActionCheckDepositItem(ActionMethod.SaveAndNew);
			});
		}

		#endregion


	}

}
