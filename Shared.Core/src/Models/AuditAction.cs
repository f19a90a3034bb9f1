/*
 * Records an action's type, who performed it and when it occurred.
 */
using System;

namespace Shared.Core.Models
{
    public class AuditAction
    {
        public string ActionType { get; set; }
        public string ActionBy { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
