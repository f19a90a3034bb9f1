/*
 * Backs the carousel of positive-pay decision items, where the user pays or returns the shown
 * item. Both commands skip items already in the target decision, then call the decision items
 * service with a callback into ActionCallback. ActionCallback copies the service's result onto the
 * displayed item and lowers RemainingCount when the item leaves Undecided. It also lowers
 * TotalCount when the new decision falls outside an active decision filter. Return reasons come
 * from InitialData when it is assigned, or are fetched the first time a return is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Shared.Core.Models;
using Shared.Core.Helpers;
using Shared.Core.Models.Enums;
using Shared.Core.Interfaces;
using System.Windows.Input;
using Autofac;
using Xamarin.Forms.Xaml;

namespace Shared.Core.ViewModels
{
    public class PosPayDecisionItemsDetailViewModel : BaseDetailSearchableCarouselViewModel<PosPayDecisionItem, PosPayDecisionItemFilter>
    {
        #region Properties

        /// <summary>
        /// Two-way bindable count of undecided items, starting at 0 and lowered by ActionCallback.
        /// </summary>
        public static readonly BindableProperty RemainingCountProperty = BindableProperty.Create(nameof(RemainingCount), typeof(int), typeof(PosPayDecisionItemsDetailViewModel), 0, BindingMode.TwoWay);
        public int RemainingCount
		{
			get { return (int)GetValue(RemainingCountProperty); }
			set { SetValue(RemainingCountProperty, value); }
		}

		public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(PosPayStatus), typeof(PosPayDecisionItemsDetailViewModel), null, BindingMode.OneWay);
		public PosPayStatus Status
		{
			get { return (PosPayStatus)GetValue(StatusProperty); }
			set { SetValue(StatusProperty, value); }
		}

		/// <summary>
		/// When InitialData is set to a non-null value of exactly PosPayInitialData, its
		/// ReturnReasons are copied into the view model's list. This saves the return command a
		/// service call.
		/// </summary>
		public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(nameof(InitialData), typeof(PosPayInitialData), typeof(PosPayDecisionItemsDetailViewModel), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) => {
            var vm = bindable as PosPayDecisionItemsDetailViewModel;
            if (newValue?.GetType() == typeof(PosPayInitialData) && vm.InitialData != null)
            {
                vm.ReturnReasons = vm.InitialData.ReturnReasons;
            }
        });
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

		#endregion

		#region Commands

		public ICommand PayDecisionItemCommand { get; set; }

        public ICommand ReturnDecisionItemCommand { get; set; }

        #endregion 

        private readonly IPosPayService _posPayService;
        private readonly IPosPayDecisionItemsService _decisionItemsService;
        private readonly IDialogService _dialogService;

        #region Returns

        /// <summary>
        /// The list of valid return reasons.
        /// </summary>
        public IList<ReturnReason> ReturnReasons { get; set; }

        #endregion

        public PosPayDecisionItemsDetailViewModel(IPosPayService posPayService, IPosPayDecisionItemsService decisionItemsService, IDialogService dialogService) : base(decisionItemsService)
        {
            DidInit = false;
            _posPayService = posPayService;
            _decisionItemsService = decisionItemsService;
            _dialogService = dialogService;
        }

        /// <summary>
        /// Receives the original and updated item after a pay or return. It keeps the two counters
        /// in step with that change.
        /// </summary>
        private void ActionCallback(PosPayDecisionItem oldItem, PosPayDecisionItem newItem)
        {
            var becameDecided = false;

            if (oldItem != null && newItem != null)
            {
                // Counts as newly decided only if the old decision was Undecided and the new one
                // differs. Undecided to Pay counts; Pay to Return does not. This is checked before
                // oldItem is updated from newItem.
                becameDecided = oldItem.Decision.Id == PosPayDecisionItemStatus.Undecided && oldItem.Decision.Id != newItem.Decision.Id;

                oldItem.ApplyFrom(newItem);
            }

            if (becameDecided)
            {
                RemainingCount--;
            }

            // With a decision filter active, an item whose decision is no longer among the
            // selected ones drops out of the filtered set, so TotalCount goes down by one. An
            // empty filter never decrements.
            if (SearchModel.Filter.Decision.Any() && !SearchModel.Filter.Decision.Contains(oldItem.Decision.Id))
            {
                TotalCount--;
            }
        }

        protected override void SetCommands()
        {
            base.SetCommands();

			ReturnDecisionItemCommand = new Command<PosPayDecisionItem>(async item =>
            {
                // Loads the reasons lazily when InitialData did not supply them; this happens even
                // if the item then turns out to be returned already.
                if (ReturnReasons == null)
                {
                    ReturnReasons = await _decisionItemsService.GetItemReturnReasonsAsync();
                }

                if (item.Decision.Id == PosPayDecisionItemStatus.Return)
                {
                    return;
                }

                // Shows one button per reason label plus Cancel. A null result or "Cancel" means
                // the user dismissed the sheet.
                var result = await _dialogService.DisplayActionSheet(null, "Cancel", null, ReturnReasons.Select(x => x.Label).ToArray());

                if (result != null && result != "Cancel")
                {
                    // Finds the reason whose label matches the chosen button; with duplicate
                    // labels, the first match wins.
                    await _decisionItemsService.ReturnItemAsync(item, ReturnReasons.First(x => x.Label == result), true, newItem =>
                    {
						ActionCallback(item, newItem);
                    });
                }
            });

			PayDecisionItemCommand = new Command<PosPayDecisionItem>(async item =>
			{
				// Paying an already-paid item does nothing.
				if (item.Decision.Id == PosPayDecisionItemStatus.Pay)
				{
					return;
				}

				await _decisionItemsService.PayItemAsync(item, true, newItem =>
				{
					ActionCallback(item, newItem);
				});
			});
        }
    }
}
