// Stands in for VMware.Vim.VirtualDiskRuleSpec of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualDiskRuleSpec : ClusterRuleInfo
    {
        public string DiskRuleType { get; set; }
        public int[] DiskId { get; set; }
    }
}
