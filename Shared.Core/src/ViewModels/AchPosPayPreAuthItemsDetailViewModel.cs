/*
 * Shows pre-authorization items in a searchable carousel and carries out per-item actions.
 * Approve, reject, delete and undelete go straight to the service, and delete and undelete first
 * ask for confirmation. All of them share ActionCallback, which copies the server result into the
 * shown item and decrements RemainingCount when an in-review item leaves that status. It also
 * adjusts TotalCount and the item list against the active status filter. Edit and add open the
 * add/edit view modally, and OnAddEditCompleted sends its result into ActionCallback and closes
 * the modal when needed.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;
using Shared.Core.Views;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class AchPosPayPreAuthItemsDetailViewModel : BaseDetailSearchableCarouselViewModel<AchPosPayPreAuthItem, AchPosPayPreAuthItemFilter>
    {
        #region Bindable Properties

        /// <summary>
        /// TwoWay, so the decrements made in ActionCallback flow back to whatever source this is
        /// bound to.
        /// </summary>
        public static readonly BindableProperty RemainingCountProperty = BindableProperty.Create(
            nameof(RemainingCount),
            typeof(int),
            typeof(AchPosPayPreAuthItemsDetailViewModel),
            0, BindingMode.TwoWay);

        public int RemainingCount
        {
            get => (int)GetValue(RemainingCountProperty);
            set => SetValue(RemainingCountProperty, value);
        }

        public static readonly BindableProperty StatusProperty = BindableProperty.Create(
            nameof(Status),
            typeof(AchPosPayStatus),
            typeof(AchPosPayPreAuthItemsDetailViewModel),
            null, BindingMode.OneWay);

        public AchPosPayStatus Status
        {
            get => (AchPosPayStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(
            nameof(InitialData),
            typeof(AchPosPayInitialData),
            typeof(AchPosPayPreAuthItemsDetailViewModel),
            null, BindingMode.OneWay);


        public AchPosPayInitialData InitialData
        {
            get => (AchPosPayInitialData)GetValue(InitialDataProperty);
            set => SetValue(InitialDataProperty, value);
        }

        #endregion Bindable Properties

        #region Private Properties

        private readonly IAchPosPayPreAuthService _preAuthService;
        private readonly IDialogService _dialogService;
        private readonly ICustomerSettings _customerSettings;

        #endregion Private Properties

        #region Public Properties

        public ICommand ApprovePreAuthItemCommand { get; set; }

        public ICommand RejectPreAuthItemCommand { get; set; }

        public ICommand EditPreAuthItemCommand { get; set; }

        public ICommand AddPreAuthItemCommand { get; set; }

        public ICommand DeletePreAuthItemCommand { get; set; }

        public ICommand UnDeletePreAuthItemCommand { get; set; }

        #endregion Public Properties

        #region Constructors

        public AchPosPayPreAuthItemsDetailViewModel(IAchPosPayPreAuthService preAuthService, IDialogService dialogService, ICustomerSettings customerSettings) : base(preAuthService)
        {
            DidInit = false;
            _preAuthService = preAuthService;
            _dialogService = dialogService;
            _customerSettings = customerSettings;
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// If the configured name is blank, Title is left as it is; otherwise a name N gives "N
        /// Detail".
        /// </summary>
        private void SetTitle()
        {
            var carouselTitle = _customerSettings.ACHPreAuthObjectName.Name;
            if (string.IsNullOrWhiteSpace(carouselTitle))
            {
                return;
            }

            Title = $"{carouselTitle} Detail";
        }

        #endregion

        #region Overrides

        protected override async Task Initialize()
        {
            await base.Initialize();
            // The title is set after the base initialization has finished.
            SetTitle();
        }

        protected override void SetCommands()
        {
            base.SetCommands();

            DeletePreAuthItemCommand = new Command<AchPosPayPreAuthItem>(async (item) =>
            {
                // Cancelling the dialog does nothing; the service is called only after Confirm.
                if (await _dialogService.DisplayAlert(string.Empty, Strings.ItemDeleteConfirmation, "Confirm", "Cancel", true))
                {
                    await _preAuthService.DeleteItemAsync(item, true, newItem => ActionCallback(item, newItem));
                }
            });

            UnDeletePreAuthItemCommand = new Command<AchPosPayPreAuthItem>(async (item) =>
            {
                if (await _dialogService.DisplayAlert(string.Empty, Strings.ItemUnDeleteConfirmation, "Confirm", "Cancel", true))
                {
                    await _preAuthService.UnDeleteItemAsync(item, true, newItem => ActionCallback(item, newItem));
                }
            });

            EditPreAuthItemCommand = new Command(item =>
            {
                // The binding is live, so the form's PreAuthItem follows any later change of
                // SelectedItem, and edits go into the selected object itself.
                var selectedItemBinding = new Binding("SelectedItem") { Source = this };

                // Create the AddEdit View
                var addEditView = new AchPosPayPreAuthItemAddEditView();
                addEditView.ViewModel.IsEdit = true;

                addEditView.ViewModel.SetBinding(AchPosPayPreAuthItemAddEditViewModel.PreAuthItemProperty, selectedItemBinding);
                addEditView.ViewModel.SetValue(AchPosPayPreAuthItemAddEditViewModel.InitialDataProperty, InitialData);
                // This subscription is removed again in OnAddEditCompleted.
                addEditView.ViewModel.OnCompleted += OnAddEditCompleted;
                _layoutManager.LoadContentPanel(addEditView, ViewTarget.Modal, AnimationType.Push);
            });

            // No item binding is set, so the add/edit view model creates a fresh item in its
            // Initialize.
            AddPreAuthItemCommand = new Command(item =>
            {
                // Create the AddEdit View
                var addEditView = new AchPosPayPreAuthItemAddEditView();

                addEditView.ViewModel.SetValue(AchPosPayPreAuthItemAddEditViewModel.InitialDataProperty, InitialData);

                addEditView.ViewModel.OnCompleted += OnAddEditCompleted;
                _layoutManager.LoadContentPanel(addEditView, ViewTarget.Modal, AnimationType.Push);
            });

            // Approve and reject run without a confirmation dialog.
            ApprovePreAuthItemCommand = new Command<AchPosPayPreAuthItem>(async (item) =>
            {
                await _preAuthService.ApproveItemAsync(item, true, (newItem) => ActionCallback(item, newItem));
            });

            RejectPreAuthItemCommand = new Command<AchPosPayPreAuthItem>(async (item) =>
            {
                await _preAuthService.RejectItemAsync(item, true, (newItem) => ActionCallback(item, newItem));
            });
        }

        private void ActionCallback(AchPosPayPreAuthItem oldItem, AchPosPayPreAuthItem newItem)
        {
            // Update pending alerts count
            var needsStatusUpdate = false;
            // Both items must be non-null. The count drops only when the old status was InReview
            // and the new status differs: InReview to any other status gives -1, and InReview to
            // InReview gives 0.
            if (oldItem != null && newItem != null)
            {
                needsStatusUpdate = oldItem.Status.Id == AchPosPayPreAuthItemStatusEnum.InReview && oldItem.Status.Id != newItem.Status.Id;
                // This changes oldItem in place, so from here on oldItem.Status holds the new
                // status.
                oldItem.ApplyFrom(newItem, false);
            }
            if (needsStatusUpdate)
            {
                RemainingCount--;
            }

            // If this item was removed from the view as a result of the action, update session objects accordingly
            if (SearchModel.Filter.Status.Any())
            {
                if (oldItem != null)
                {
                    if (newItem != null && newItem.Deleted)
                    {
                        // RemoveItem is given SelectedItem rather than oldItem.
                        RemoveItem(SelectedItem);
                    }

                    // Update Total Count
                    if (!SearchModel.Filter.Status.Contains(oldItem.Status.Id))
                    {
                        TotalCount--;
                    }
                }

                // Addition of an import/entry
                else if (oldItem == null && newItem != null)
                {
                    ItemsSource.Add(newItem);

                    // Update Total Count
                    if (SearchModel.Filter.Status.Contains(newItem.Status.Id))
                    {
                        TotalCount++;
                    }
                }
            }
        }

        private void OnAddEditCompleted(object sender, GenericEventArgs args)
        {
            var addEditViewModel = sender as AchPosPayPreAuthItemAddEditViewModel;
            // This is the item the add/edit view model passed to RaiseCompleted.
            var newItem = args.Callback as AchPosPayPreAuthItem;

            // Handle items that are deleted on "edit"
            if (addEditViewModel.IsEdit)
            {
                // For an edit, the selected item acts as the old item, so its fields are updated
                // in place and counted as above.
                ActionCallback(SelectedItem, newItem);
            }
            else
            {
                ActionCallback(null, newItem);
            }

            // Unsubscribes so that a later completion from the same view model is not handled
            // again.
            addEditViewModel.OnCompleted -= OnAddEditCompleted;

            // If the callback is not an edit (i.e. add) or if this is an edit, but the user doesn't
            // have permission to the new status and it is removed from the list, close the panel
            if (!addEditViewModel.IsEdit || (addEditViewModel.IsEdit && !newItem.Actions.HasFlag(AchPosPayPreAuthPermission.Manage)))
            {
                _layoutManager.HidePanel(ViewTarget.Modal, null);
            }
        }

        #endregion Overrides
    }
}
