// Stands in for VMware.Vim.VirtualHardware of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualHardware
    {
        public int NumCPU { get; set; }
        public int MemoryMB { get; set; }
        public VirtualDevice[] Device { get; set; }
    }
}
