// Stands in for VMware.Vim.StorageDrsPodConfigInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class StorageDrsPodConfigInfo
    {
        public bool Enabled { get; set; }
        public bool IoLoadBalanceEnabled { get; set; }
        public string DefaultVmBehavior { get; set; }
        public int? LoadBalanceInterval { get; set; }
        public bool? DefaultIntraVmAffinity { get; set; }
        public StorageDrsSpaceLoadBalanceConfig SpaceLoadBalanceConfig { get; set; }
        public StorageDrsIoLoadBalanceConfig IoLoadBalanceConfig { get; set; }
        public ClusterRuleInfo[] Rule { get; set; }
    }
}
