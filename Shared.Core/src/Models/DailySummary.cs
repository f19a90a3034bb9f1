/*
 * Groups the ACH positive-pay, positive-pay and return items summary view models and keeps their
 * DidInit flag in step with its own.
 */
using Shared.Core.ViewModels;

namespace Shared.Core.Models
{
    public class DailySummary
    {
        bool _didInit;
        public bool DidInit 
        {
            get
            {
                return _didInit;
            }

            // Pushes the value into all three view models; a view model assigned later keeps its
            // own flag until DidInit is set again.
            set
            {
                _didInit = value;
                AchPositivePaySummary.DidInit = value;
                PositivePaySummary.DidInit = value;
                ReturnItemsSummary.DidInit = value;
            } 
        }

        public AchPosPaySummaryViewModel AchPositivePaySummary { get; set; } = new AchPosPaySummaryViewModel();
        public PosPaySummaryViewModel PositivePaySummary { get; set; } = new PosPaySummaryViewModel();
        public ReturnItemsSummaryViewModel ReturnItemsSummary { get; set; } = new ReturnItemsSummaryViewModel();
    }
}
