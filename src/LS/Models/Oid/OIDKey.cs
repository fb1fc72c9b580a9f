namespace LS.Models.Oid
{
    /// <summary>
    /// An OID scanned on a target's assets (dbo.OidKey): its label and OID.
    /// </summary>
    public class OIDKey
    {
        public int OIDKeyID { get; set; }
        public int TargetId { get; set; }
        public string Label { get; set; }
        public string Key { get; set; }
    }
}
