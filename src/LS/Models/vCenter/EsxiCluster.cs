using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A cluster of ESXi hosts.
    /// </summary>
    public class EsxiCluster
    {
        public EsxiCluster()
        {
            Hosts = new List<VCenterHost>();
        }

        public int EsxiClusterID { get; set; }
        public string Name { get; set; }
        public List<VCenterHost> Hosts { get; set; }
    }
}
