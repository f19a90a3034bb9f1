/*
 * Wraps the ACH positive pay summary with display strings for binding. Until DidInit is set, each
 * string shows placeholder text: "Filters" for the filter name and the TextResources default
 * elsewhere. After that, it shows the counts with thousands separators, the plural filter name and
 * the cutoff state.
 */
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.Resources;

namespace Shared.Core.ViewModels
{
    public class AchPosPaySummaryViewModel : AchPosPaySummary
    {
        public bool DidInit;

        public string PreauthorizationNamePlaceholder
        {
            get
            {
                return DidInit ? PreauthorizationName.PluralName : "Filters";
            }
        }

        public string UndecidedCountPlaceholder
        {
            get
            {
                return DidInit ? UndecidedCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }

        public string InReviewPreauthsCountPlaceholder
        {
            get
            {
                return DidInit ? InReviewPreauthsCount.ToString("#,##0") : TextResources.Null_Coalesce_Default;
            }
        }
        public string DecisionWindowClosePlaceholder
        {
            get
            {
                // With DidInit set and the window open, a close time of 15:30 gives "3:30 PM
                // cutoff" (the AM/PM text follows the current culture); with the window shut, it
                // gives "decision window closed".
                return DidInit ? IsDecisionWindowOpen ? DecisionWindowClose.ToString("h:mm tt") + " cutoff" : "decision window closed" : TextResources.Null_Coalesce_Default;
            }
        }
    }
}
