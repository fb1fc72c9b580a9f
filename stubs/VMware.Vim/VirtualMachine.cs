// Stands in for VMware.Vim.VirtualMachine of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachine : EntityViewBase
    {
        public VirtualMachineSummary Summary { get; set; }
        public GuestInfo Guest { get; set; }
        public VirtualMachineConfigInfo Config { get; set; }
        public VirtualMachineRuntimeInfo Runtime { get; set; }
        public VirtualMachineSnapshotInfo Snapshot { get; set; }
    }
}
