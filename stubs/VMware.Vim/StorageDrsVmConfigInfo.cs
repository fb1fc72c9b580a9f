// Stands in for VMware.Vim.StorageDrsVmConfigInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class StorageDrsVmConfigInfo
    {
        public ManagedObjectReference Vm { get; set; }
        public bool? Enabled { get; set; }
        public string Behavior { get; set; }
        public bool? IntraVmAffinity { get; set; }
        public VirtualDiskAntiAffinityRuleSpec IntraVmAntiAffinity { get; set; }
    }
}
