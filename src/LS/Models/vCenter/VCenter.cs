using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A vCenter server (alvcenters) with its datacenters; ProductInfo.Name is the server's
    /// asset name.
    /// </summary>
    public class VCenter
    {
        public VCenter()
        {
            ProductInfo = new VmwareProductInfo();
            Datacenters = new List<DataCenter>();
        }

        public int VCenterId { get; set; }
        public int AssetId { get; set; }
        public VmwareProductInfo ProductInfo { get; set; }
        public List<DataCenter> Datacenters { get; set; }
    }
}
