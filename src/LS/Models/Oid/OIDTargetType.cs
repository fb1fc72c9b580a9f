namespace LS.Models.Oid
{
    /// <summary>
    /// What a custom OID target points at (OidTarget.TargetType): an asset, an asset type, an
    /// asset group, an IP range or a report.
    /// </summary>
    public class OIDTargetType
    {
        public int TargetTypeID { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
