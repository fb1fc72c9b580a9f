using System.Collections.Generic;

namespace LS.Models.Oid
{
    /// <summary>
    /// A custom OID scanning target (dbo.OidTarget): the assets it applies to (Target names
    /// them), an optional manufacturer and model filter, and the OIDs to scan (OidKeys).
    /// </summary>
    public class OIDTarget
    {
        public OIDTarget()
        {
            OidKeys = new List<OIDKey>();
            Enabled = true;
        }

        public int TargetID { get; set; }
        public int TargetTypeID { get; set; }
        public string Target { get; set; }
        public string Icon { get; set; }
        public string TargetTypeName { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public bool DeleteOnRescan { get; set; }
        public int? AssetId { get; set; }
        public int? AssetType { get; set; }
        public int? AssetGroupId { get; set; }
        public int? IprangeId { get; set; }
        public string Reportquery { get; set; }
        public List<OIDKey> OidKeys { get; set; }
    }
}
