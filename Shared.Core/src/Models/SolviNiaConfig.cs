namespace Shared.Core.Models
{
    /// <summary>
    /// Organisation ID and fingerprint server settings for the SolviNia service.
    /// </summary>
    public class SolviNiaConfig
    {
        public string OrgId { get; set; }
        public string FingerprintServer { get; set; }
    }
}
