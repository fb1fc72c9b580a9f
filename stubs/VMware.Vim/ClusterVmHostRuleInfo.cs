// Stands in for VMware.Vim.ClusterVmHostRuleInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ClusterVmHostRuleInfo : ClusterRuleInfo
    {
        public string VmGroupName { get; set; }
        public string AffineHostGroupName { get; set; }
        public string AntiAffineHostGroupName { get; set; }
    }
}
