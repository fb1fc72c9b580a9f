using LS.Enums;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A (distributed) virtual switch or port group an ESXi host is connected to.
    /// </summary>
    public class VmwareNetwork
    {
        public string Name { get; set; }
        public vCenterNetworkType NetworkType { get; set; }
    }
}
