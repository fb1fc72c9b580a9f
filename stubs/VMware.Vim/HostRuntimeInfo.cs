// Stands in for VMware.Vim.HostRuntimeInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostRuntimeInfo
    {
        public HostSystemConnectionState ConnectionState { get; set; }
        public HostSystemPowerState PowerState { get; set; }
        public DateTime? BootTime { get; set; }
        public long? HostMaxVirtualDiskCapacity { get; set; }
    }
}
