namespace LS.Models.Oid
{
    /// <summary>
    /// The filters, sort and page of the OID target list (-1 in Enabled and DeleteOnRescan: no
    /// filter; Sort is the column number).
    /// </summary>
    public class OidTargetsViewFilter
    {
        public int TargetType { get; set; }
        public string Target { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string OidFilter { get; set; }
        public int Enabled { get; set; }
        public string Description { get; set; }
        public int DeleteOnRescan { get; set; }
        public int Sort { get; set; }
        public string Order { get; set; }
        public int Page { get; set; }
        public int Top { get; set; }
        public string Selected { get; set; }
        public string[] MappingsOpen { get; set; }
    }
}
