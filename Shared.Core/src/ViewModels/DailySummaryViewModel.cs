/*
 * Dashboard view model that loads a DailySummary through the summary service and shows it through
 * Data. It also offers commands that each open a master-detail list view in the main content area
 * through the layout manager. Some of these commands reset the list's search filter and preselect
 * the InReview status before showing the view.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Views;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class DailySummaryViewModel : BaseViewModel
    {
        private DailySummary _data;

        public ICommand PosPayDecisionItemsCommand { get; set; }
        public ICommand PosPayConfirmBatchesCommand { get; set; }
        public ICommand PosPayReviewBatchesCommand { get; set; }
        public ICommand PosPayIssuedItemsCommand { get; set; }

        public ICommand AchPosPayDecisionItemsCommand { get; set; }
        public ICommand AchPosPayPreAuthFiltersCommand { get; set; }

        public ICommand ReturnItemsCommand { get; set; }

        public DailySummary Data
        {
            get => _data;
            set
            {
                // Reference equality, so assigning the same instance raises no change
                // notification.
                if (_data == value) return;
                _data = value; OnPropertyChanged();
            }
        }

        private readonly IDailySummaryService _dailySummaryService;
        private readonly ILayoutManager _layoutManager;

        public DailySummaryViewModel(IDailySummaryService dailySummaryService, ILayoutManager layoutManager)
        {
            _dailySummaryService = dailySummaryService;
            _layoutManager = layoutManager;
        }

        /// <summary>
        /// Shows an empty DailySummary while the service call is pending; it is never marked
        /// DidInit, so bound views show placeholders.
        /// </summary>
        private void SetPlaceholders()
        {
            Data = new DailySummary();
        }

        protected override async Task Initialize()
        {
            SetPlaceholders();

            var data = await _dailySummaryService.GetItemsAsync();

            // A null result keeps the placeholders and returns before base.Initialize, so the base
            // initialization is skipped in that case.
            if (data == null)
            {
                return;
            }

            // DidInit is set before the assignment, so the change notification raised by Data
            // already carries the initialized state.
            data.DidInit = true;
            Data = data;

            await base.Initialize();
        }

        protected override void SetCommands()
        {
            base.SetCommands();
            PosPayDecisionItemsCommand = new Command(() =>
            {

                var detailView = new PosPayDecisionItemsMasterDetailView();

                _layoutManager.LoadMainContent(detailView, true);
            });

            // The confirm, review and issued commands all set up the same view the same way.
            // Clearing the filters comes first so that the ItemTypes value and the InReview toggle
            // are not wiped afterwards.
            PosPayConfirmBatchesCommand = new Command(() =>
            {
                var detailView = new PosPayIssuedItemsMasterDetailView();
                detailView.SearchFilter.ClearFiltersCommand.Execute(null);
                detailView.SearchFilter.Model.ItemTypes = PosPayIssuedItemSummaryTypeEnum.All;
                detailView.SearchFilter.ToggleFilterCommand.Execute(PosPayIssuedItemSummaryStatusEnum.InReview);

                _layoutManager.LoadMainContent(detailView, true);
            });

            PosPayReviewBatchesCommand = new Command(() =>
            {
                var detailView = new PosPayIssuedItemsMasterDetailView();
                detailView.SearchFilter.ClearFiltersCommand.Execute(null);
                detailView.SearchFilter.Model.ItemTypes = PosPayIssuedItemSummaryTypeEnum.All;
                detailView.SearchFilter.ToggleFilterCommand.Execute(PosPayIssuedItemSummaryStatusEnum.InReview);

                _layoutManager.LoadMainContent(detailView, true);
            });

            PosPayIssuedItemsCommand = new Command(() =>
            {
                var detailView = new PosPayIssuedItemsMasterDetailView();
                detailView.SearchFilter.ClearFiltersCommand.Execute(null);
                detailView.SearchFilter.Model.ItemTypes = PosPayIssuedItemSummaryTypeEnum.All;
                detailView.SearchFilter.ToggleFilterCommand.Execute(PosPayIssuedItemSummaryStatusEnum.InReview);

                _layoutManager.LoadMainContent(detailView, true);
            });


            // Opens the ACH decision items list with no filter set up, unlike the issued items
            // commands above.
            AchPosPayDecisionItemsCommand = new Command(() =>
            {

                var detailView = new AchPosPayDecisionItemsMasterDetailView();

                _layoutManager.LoadMainContent(detailView, true);
            });

            AchPosPayPreAuthFiltersCommand = new Command(() =>
            {
                // Same order as the issued items commands, clear first then toggle, but no item
                // type is set for pre-authorizations.
                var detailView = new AchPosPayPreAuthItemsMasterDetailView();
                detailView.SearchFilter.ClearFiltersCommand.Execute(null);
                detailView.SearchFilter.ToggleFilterCommand.Execute(AchPosPayPreAuthItemStatusEnum.InReview);

                _layoutManager.LoadMainContent(detailView, true);
            });

            ReturnItemsCommand = new Command(() =>
            {
                var detailView = new ReturnItemsMasterDetailView();

                _layoutManager.LoadMainContent(detailView, true);
            });
        }
    }
}
