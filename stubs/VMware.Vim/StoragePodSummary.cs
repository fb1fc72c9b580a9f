// Stands in for VMware.Vim.StoragePodSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class StoragePodSummary
    {
        public string Name { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
    }
}
