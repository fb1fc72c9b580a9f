// Stands in for VMware.Vim.ClusterDependencyRuleInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ClusterDependencyRuleInfo : ClusterRuleInfo
    {
        public string VmGroup { get; set; }
        public string DependsOnVmGroup { get; set; }
    }
}
