namespace LS.Models.Sccm
{
    /// <summary>
    /// A network adapter of an SCCM device (table Sccm.SccmNetworkAdapters).
    /// </summary>
    public class SccmNetworkAdapter
    {
        public int SccmNetworkAdapterId { get; set; }
        public int SccmAssetId { get; set; }
        public int Index { get; set; }
        public string IpAddress { get; set; }
        public string IpSubnet { get; set; }
        public string MacAddress { get; set; }
        public string ServiceName { get; set; }
    }
}
