// Stands in for VMware.Vim.HostCpuPackage of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostCpuPackage
    {
        public short Index { get; set; }
        public string Vendor { get; set; }
        public long Hz { get; set; }
        public string Description { get; set; }
    }
}
