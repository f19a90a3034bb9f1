/*
 * Adds in-review item and file counts, a pending file count, and a summary Actions that hides the
 * inherited one.
 */
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class PosPaySummary : PosPayStatus
    {
        public int InReviewItemCount { get; set; }
        public int InReviewFileCount { get; set; }
        public int PendingFileCount { get; set; }
        public DailySummaryPosPayPermission Actions { get; set; }
    }
}
