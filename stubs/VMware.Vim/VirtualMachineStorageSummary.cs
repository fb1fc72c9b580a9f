// Stands in for VMware.Vim.VirtualMachineStorageSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachineStorageSummary
    {
        public long Committed { get; set; }
        public long Uncommitted { get; set; }
        public long Unshared { get; set; }
    }
}
