/*
 * Records who performed an audited change and when it happened.
 */
using System;

namespace Shared.Core.Models
{
    public class Audit
    {
        public string DoneBy { get; set; }
        public DateTime AuditDate { get; set; }
    }
}
