/*
 * Criteria for filtering pre-authorizations: search text, statuses, account and company keys, and
 * a required-account flag. Lists start empty rather than null.
 */
using System.Collections.Generic;
using Shared.Core.Models.Enums;

namespace Shared.Core.Models
{
    public class AchPosPayPreAuthItemFilter : BaseModel
    {
        public string QuickSearch { get; set; }
        public IList<AchPosPayPreAuthItemStatusEnum> Status { get; set; } = new List<AchPosPayPreAuthItemStatusEnum>();
        public IList<string> AccountKeys { get; set; } = new List<string>();
        public IList<string> CompanyKeys { get; set; } = new List<string>();
        public bool RequireAccountFilter { get; set; }
    }
}
