/*
 * Adds pre-authorization naming and a summary Actions property that hides the inherited one.
 */
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class AchPosPaySummary : AchPosPayStatus
    {
        public NameConvention PreauthorizationName { get; set; }
        public DailySummaryAchPosPayPermission Actions { get; set; }
    }
}
