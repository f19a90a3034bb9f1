/*
 * Audit action filter criteria; ActionBy turns blank or whitespace input into null, and ActionDate
 * is optional.
 */
using System;

namespace Shared.Core.Models
{
    public class AuditActionACHFilter
    {
        public string ActionType { get; set; }
        private string _actionBy;
        public string ActionBy
        {
            get { return _actionBy; }
            set { _actionBy = string.IsNullOrWhiteSpace(value) ? null : value; }
        }
        public DateTime? ActionDate { get; set; }
    }
}
