/*
 * Wraps the positive pay summary with display strings for binding. Before DidInit is set, every
 * string is the TextResources default.
 */
using Shared.Core.Models;
using Shared.Core.Resources;

namespace Shared.Core.ViewModels
{
    public class PosPaySummaryViewModel : PosPaySummary
    {
        public bool DidInit;

        public string UndecidedCountPlaceholder
        {
            get
            {
                // After initialization, each count is formatted with a thousands separator, so
                // 12345 shows as "12,345" under a comma-grouping culture and 0 shows as "0".
                return DidInit ? UndecidedCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }

        public string InReviewTotalCountPlaceholder
        {
            get
            {
                return DidInit ? InReviewTotalCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }

        public string InReviewItemCountPlaceholder
        {
            get
            {
                return DidInit ? InReviewItemCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }

        public string InReviewFileCountPlaceholder
        {
            get
            {
                return DidInit ? InReviewFileCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }

        public string PendingFileCountPlaceholder
        {
            get
            {
                return DidInit ? PendingFileCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }

        public string DecisionWindowClosePlaceholder
        {
            get
            {
                // Nested conditional: uninitialized gives the default text; initialized and open
                // gives the close time plus " cutoff", such as "9:05 AM cutoff"; initialized and
                // closed gives "decision window closed".
                return DidInit ? IsDecisionWindowOpen ? DecisionWindowClose.ToString("h:mm tt") + " cutoff" : "decision window closed" : TextResources.Null_Coalesce_Default;
            }
        }
    }
}
