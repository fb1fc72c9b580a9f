// Stands in for VMware.Vim.VirtualMachineConfigInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachineConfigInfo
    {
        public string Name { get; set; }
        public string GuestId { get; set; }
        public string GuestFullName { get; set; }
        public string Version { get; set; }
        public string Uuid { get; set; }
        public string InstanceUuid { get; set; }
        public VirtualHardware Hardware { get; set; }
    }
}
