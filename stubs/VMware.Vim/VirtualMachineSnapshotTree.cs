// Stands in for VMware.Vim.VirtualMachineSnapshotTree of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class VirtualMachineSnapshotTree
    {
        public ManagedObjectReference Snapshot { get; set; }
        public ManagedObjectReference Vm { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? Id { get; set; }
        public DateTime CreateTime { get; set; }
        public VirtualMachinePowerState State { get; set; }
        public VirtualMachineSnapshotTree[] ChildSnapshotList { get; set; }
    }
}
