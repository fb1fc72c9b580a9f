// Stands in for VMware.Vim.VirtualMachineConfigSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachineConfigSummary
    {
        public string Name { get; set; }
        public string GuestId { get; set; }
        public string GuestFullName { get; set; }
        public int? MemorySizeMB { get; set; }
        public int? NumCpu { get; set; }
        public int? NumEthernetCards { get; set; }
        public int? NumVirtualDisks { get; set; }
        public string Uuid { get; set; }
        public string InstanceUuid { get; set; }
    }
}
