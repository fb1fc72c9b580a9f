using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Entity mapped by IpRangeScanningTargetCredentialMap.
    /// </summary>
    public class IpRangeScanningTargetCredential
    {
        public long Id { get; set; }

        public int Priority { get; set; }

        public int ScanningTargetId { get; set; }

        public int CredId { get; set; }

        public string CloudId { get; set; }

        public virtual IpRangeScanningTarget IpRangeScanningTarget { get; set; }

        public virtual SystemCredential IpRangeScanningCredential { get; set; }
    }
}
