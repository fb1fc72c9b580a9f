// Stands in for VMware.Vim.VirtualMachineSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachineSummary
    {
        public ManagedObjectReference Vm { get; set; }
        public VirtualMachineRuntimeInfo Runtime { get; set; }
        public VirtualMachineStorageSummary Storage { get; set; }
        public VirtualMachineConfigSummary Config { get; set; }
    }
}
