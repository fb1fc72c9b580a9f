// Stands in for VMware.Vim.HostHardwareInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostHardwareInfo
    {
        public HostSystemInfo SystemInfo { get; set; }
        public HostCpuPackage[] CpuPkg { get; set; }
        public HostBIOSInfo BiosInfo { get; set; }
        public long MemorySize { get; set; }
    }
}
