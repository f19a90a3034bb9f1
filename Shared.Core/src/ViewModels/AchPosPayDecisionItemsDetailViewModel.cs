/*
 * View model for a swipeable carousel of ACH positive pay decision items, built on a searchable
 * carousel base class that is driven by the decision items service. When the user lands on an
 * item, it waits through a one-second debounce, fetches the full item and copies it into the item
 * in place. Its Pay, Return and Edit commands ask the user through the dialog service and then
 * call the service. Pay and Edit can also open a modal pre-authorization editor bound to
 * PreAuthItem. After a pay or return, ActionCallback copies the service's updated item back and
 * adjusts RemainingCount and TotalCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Controls;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Models.Extensions;
using Shared.Core.Resources;
using Shared.Core.Views;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Shared.Core.ViewModels
{
    public class AchPosPayDecisionItemsDetailViewModel : BaseDetailSearchableCarouselViewModel<AchPosPayDecisionItem, AchPosPayDecisionItemFilter>
    {
        /// <summary>
        /// Count of items still waiting for a decision, default 0; ActionCallback lowers it by one
        /// each time an Undecided item gets a decision.
        /// </summary>
        public static readonly BindableProperty RemainingCountProperty = BindableProperty.Create("RemainingCount", typeof(int), typeof(AchPosPayDecisionItemsDetailViewModel), 0, BindingMode.TwoWay, null, null, null, null, null);
        public static readonly BindableProperty StatusProperty = BindableProperty.Create("Status", typeof(AchPosPayStatus), typeof(AchPosPayDecisionItemsDetailViewModel), null, defaultBindingMode: BindingMode.OneWay, propertyChanged: null, validateValue: null, propertyChanging: null, coerceValue: null, defaultValueCreator: null);
        /// <summary>
        /// When set to a value of the exact type AchPosPayInitialData, its change handler copies
        /// the return reasons into ReturnReasons, so the return command does not have to fetch
        /// them.
        /// </summary>
        public static readonly BindableProperty InitialDataProperty = BindableProperty.Create("InitialData", typeof(AchPosPayInitialData), typeof(AchPosPayDecisionItemsDetailViewModel), null, defaultBindingMode: BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // Copies the return reasons only when the new value really is initial data.
            // The type of newValue is checked before the null check on InitialData.
            if (!(bindable is AchPosPayDecisionItemsDetailViewModel viewModel) || newValue?.GetType() != typeof(AchPosPayInitialData) || viewModel.InitialData == null) return;
            viewModel.ReturnReasons = viewModel.InitialData.ReturnReasons;
        }, validateValue: null, propertyChanging: null, coerceValue: null, defaultValueCreator: null);

        public int RemainingCount
        {
            get => (int)GetValue(RemainingCountProperty);
            set => SetValue(RemainingCountProperty, value);
        }

        public AchPosPayStatus Status
        {
            get => (AchPosPayStatus)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public AchPosPayInitialData InitialData
        {
            get => (AchPosPayInitialData)GetValue(InitialDataProperty);
            set => SetValue(InitialDataProperty, value);
        }

        /// <summary>
        /// Source of the binding made in LoadAddEditPreAuthItem, which replaces it on each call;
        /// the auto property raises no change notification, so the editor reads whatever value it
        /// holds when the binding is applied.
        /// </summary>
        public AchPosPayPreAuthItem PreAuthItem { get; set; }

        public ICommand PayDecisionItemCommand { get; set; }
        public ICommand ReturnDecisionItemCommand { get; set; }
        public ICommand EditPreAuthItemCommand { get; set; }

        /// <summary>
        /// Filled from InitialData, or fetched the first time the return command needs it while it
        /// is still null.
        /// </summary>
        public IList<ReturnReason> ReturnReasons { get; set; }

        private readonly IAchPosPayService _posPayService;
        private readonly IAchPosPayDecisionItemsService _decisionItemsService;
        private readonly IAchPosPayPreAuthService _preAuthService;
        private readonly IDialogService _dialogService;

        public AchPosPayDecisionItemsDetailViewModel(IAchPosPayDecisionItemsService decisionItemsService, IAchPosPayPreAuthService preAuthService, IAchPosPayService posPayService, IDialogService dialogService) : base(decisionItemsService)
        {
            DidInit = false;
            _posPayService = posPayService;
            _decisionItemsService = decisionItemsService;
            _preAuthService = preAuthService;
            _dialogService = dialogService;
        }

        /// <summary>
        /// Hands the base class its own before-load callback in place of the beforeLoadMore
        /// argument, which is not passed on; afterLoadMore is passed through unchanged.
        /// </summary>
        protected override async Task PositionSelected(Action<AchPosPayDecisionItem> beforeLoadMore = null, Action afterLoadMore = null)
        {
            await base.PositionSelected(item =>
            {
                Debounce(1000,async () =>
                {
                    // Item may be null here, so Key and ApplyFrom are reached null-safely and the
                    // fetched details are merged into the existing item object.
                    var detailsData = await _decisionItemsService.GetItemAsync(item?.Key);

                    item?.ApplyFrom(detailsData);
                });
            }, afterLoadMore);
        }

        /// <summary>
        /// Builds the three item commands; only the Pay and Return commands get a property change
        /// notification at the end.
        /// </summary>
        protected override void SetCommands()
        {
            base.SetCommands();

            ReturnDecisionItemCommand = new Command<AchPosPayDecisionItem>(async item =>
            {
                string result = null;
                ReturnReason itemReturnReason = null;

                // Without the ShowDecisionReturnReason flag, result stays null, which is not
                // "Cancel", so the item is returned at once with a null reason and the
                // already-returned check below is skipped.
                if (InitialData.UiOptions.HasFlag(AchPosPayUiOption.ShowDecisionReturnReason))
                {
                    ReturnReasons ??= await _decisionItemsService.GetItemReturnReasonsAsync();

                    // Runs after the reasons are loaded, so even a no-op tap on a returned item
                    // can fill ReturnReasons.
                    if (item.Decision.Id == AchPosPayDecisionItemStatusEnum.Return) return;
                    // A sheet dismissed without a choice gives null and counts as "Cancel".
                    result = await _dialogService.DisplayActionSheet(null, "Cancel", null, ReturnReasons.Select(x => x.Label).ToArray()) ?? "Cancel";
                    // Maps the chosen label back to its reason; if two reasons share a label, the
                    // first one wins.
                    itemReturnReason = ReturnReasons?.FirstOrDefault(x => x.Label == result);
                }

                // ActionCallback gets both the tapped item and the service's updated copy.
                if (result != "Cancel") await _decisionItemsService.ReturnItemAsync(item, itemReturnReason, true, newItem => ActionCallback(item, newItem));
            });

            EditPreAuthItemCommand = new Command<AchPosPayDecisionItem>( async item =>
            {
                // Opens in edit mode, but the existing pre-authorization is fetched only when the
                // item's status is ActivePreAuthorization; otherwise the editor starts from the
                // item's account and company.
                var view = await LoadAddEditPreAuthItem(item, true);
                _layoutManager.LoadContentPanel(view, ViewTarget.Modal, AnimationType.Push);
            });

            PayDecisionItemCommand = new Command<AchPosPayDecisionItem>(async item =>
            {
                if (item.Decision.Id == AchPosPayDecisionItemStatusEnum.Pay) return;

                // "Authorize Once" is always offered. The update option needs an active
                // pre-authorization and the Manage permission; otherwise the create option needs
                // CreatePreAuthorization. An item with an active pre-authorization but no Manage
                // permission can therefore still be offered the create option.
                var options = new List<string> { "Authorize Once" };

                if (item.PreAuthorizationStatus == AchPosPayDecisionItemPreAuthItemStatus.ActivePreAuthorization
                    && Status != null && ((Status.Actions & AchPosPayStatusPermission.Manage) == AchPosPayStatusPermission.Manage))
                {
                    options.Add("Authorize & Update Filter");
                }
                else if (Status != null && ((Status.Actions & AchPosPayStatusPermission.CreatePreAuthorization) == AchPosPayStatusPermission.CreatePreAuthorization))
                {
                    options.Add("Authorize & Create Filter");
                }

                var result = await _dialogService.DisplayActionSheet(null, "Cancel", null, options.ToArray());

                // A null result or "Cancel" leaves the item untouched.
                if (result != null && result != "Cancel")
                {
                    // The payment is made before any filter editor opens, so closing the editor
                    // afterwards does not undo it.
                    await _decisionItemsService.PayItemAsync(item, true, newItem => ActionCallback(item, newItem));
                    if (result != "Authorize Once")
                    {
                        var isEdit = false;
                        // Only "Authorize & Update Filter" edits; "Authorize & Create Filter"
                        // opens the editor for a new filter.
                        if (result == "Authorize & Update Filter") isEdit = true;

                        var view = await LoadAddEditPreAuthItem(item, isEdit);
                        view.ViewModel.IsEdit = isEdit;

                        _layoutManager.LoadContentPanel(view, ViewTarget.Modal, AnimationType.Push);
                    }
                }

            });

            OnPropertyChanged("PayDecisionItemCommand");
            OnPropertyChanged("ReturnDecisionItemCommand");
        }

        private async Task<AchPosPayPreAuthItemAddEditView> LoadAddEditPreAuthItem(AchPosPayDecisionItem decisionItem, bool isEdit)
        {
            // Starts a new pre-authorization from the decision item's account and company; it is
            // replaced by the fetched one only in edit mode with an active pre-authorization.
            PreAuthItem = new AchPosPayPreAuthItem { Account = decisionItem?.Account, Company = decisionItem?.Company};

            if (isEdit && decisionItem?.PreAuthorizationStatus == AchPosPayDecisionItemPreAuthItemStatus.ActivePreAuthorization)
            {
                var preAuthItem = await _preAuthService.GetItemAsync(decisionItem?.PreAuthorizationKey);

                PreAuthItem = preAuthItem;
            }

            var preAuthItemBinding = new Binding("PreAuthItem")
            {
                Source = this
            };

            var view = new AchPosPayPreAuthItemAddEditView();
            // PreAuthItem is bound to this view model, while InitialData is set once as a value
            // and does not follow later changes.
            view.ViewModel.SetBinding(AchPosPayPreAuthItemAddEditViewModel.PreAuthItemProperty, preAuthItemBinding);
            view.ViewModel.SetValue(AchPosPayPreAuthItemAddEditViewModel.InitialDataProperty, InitialData);
            // Paired with the unsubscribe in OnAddEditPreAuthCompleted, so each editor view
            // reports completion here only once.
            view.ViewModel.OnCompleted += OnAddEditPreAuthCompleted;

            return view;
        }

        private void OnAddEditPreAuthCompleted(object sender, GenericEventArgs args)
        {
            // The sender is expected to be the editor's view model, since the handler unsubscribes
            // from it before hiding the modal panel.
            var vm = sender as AchPosPayPreAuthItemAddEditViewModel;

            vm.OnCompleted -= OnAddEditPreAuthCompleted;

            _layoutManager.HidePanel(ViewTarget.Modal);
        }

        /// <summary>
        /// Applies a pay or return result to the shown item and updates the counters. Example: the
        /// old item is Undecided, the new one is Pay and RemainingCount is 5, so the item is
        /// updated and RemainingCount becomes 4. Going from Pay to Return leaves RemainingCount
        /// alone.
        /// </summary>
        private void ActionCallback(AchPosPayDecisionItem oldItem, AchPosPayDecisionItem newItem)
        {
            var becameDecided = false;

            if (oldItem != null && newItem != null)
            {
                // Counts as newly decided only when it was Undecided before and the decision changed,
                // so re-deciding does not lower RemainingCount twice.
                becameDecided = oldItem.Decision.Id == AchPosPayDecisionItemStatusEnum.Undecided && oldItem.Decision.Id != newItem.Decision.Id;
                oldItem.ApplyFrom(newItem);
            }

            if (becameDecided)
            {
                RemainingCount--;
            }

            // By this point oldItem already holds the new decision. Example: the filter is
            // {Undecided} and the item was just paid, so Pay is not in the filter and TotalCount
            // drops by one. With an empty filter, nothing changes.
            var statuses = SearchModel.Filter.Decision;

            if (statuses.Any() && !statuses.Contains(oldItem.Decision.Id))
            {
                TotalCount--;
            }
        }
    }
}
