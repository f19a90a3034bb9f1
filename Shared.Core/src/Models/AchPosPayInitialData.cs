/*
 * Bundles the ACH positive-pay start data: the accounts a user may view or manage for decisions
 * and for pre-authorizations, return reasons, current status, the naming used for
 * pre-authorizations and UI options.
 */
using Shared.Core.Models.Enums;
using System.Collections.Generic;

namespace Shared.Core.Models
{
    public class AchPosPayInitialData
    {
        public IList<PosPayPermissionMapping> ViewDecisionAccounts { get; set; }
        public IList<PosPayPermissionMapping> ManageDecisionAccounts { get; set; }
        public IList<PosPayPermissionMapping> ViewPreAuthorizationAccounts { get; set; }
        public IList<PosPayPermissionMapping> ManagePreAuthorizationAccounts { get; set; }
        public IList<ReturnReason> ReturnReasons { get; set; }
        public AchPosPayStatus Status { get; set; }
        public NameConvention PreauthorizationName { get; set; }
        public AchPosPayUiOption UiOptions { get; set; }
    }
}
