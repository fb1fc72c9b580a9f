// Stands in for VMware.Vim.VirtualMachineRuntimeInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachineRuntimeInfo
    {
        public ManagedObjectReference Host { get; set; }
        public VirtualMachinePowerState PowerState { get; set; }
        public DateTime? BootTime { get; set; }
    }
}
