using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.Oid
{
    /// <summary>
    /// Entity mapped by OidTargetMap.
    /// </summary>
    public class OidTarget
    {
        public int OidTargetId { get; set; }

        public int TargetType { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public bool Enabled { get; set; }

        public string Description { get; set; }

        public bool DeleteOnRescan { get; set; }

        public int? AssetId { get; set; }

        public int? AssetType { get; set; }

        public int? AssetGroupId { get; set; }

        public int? IprangeId { get; set; }

        public string Reportquery { get; set; }

        public virtual AssetGroup AssetGroup { get; set; }

        public virtual IpRangeScanningTarget IpRangeScanningTarget { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<OidKey> OidKeys { get; set; } = new List<OidKey>();

        public virtual ICollection<OidData> OidDatas { get; set; } = new List<OidData>();
    }
}
