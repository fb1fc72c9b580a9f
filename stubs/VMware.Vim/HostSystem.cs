// Stands in for VMware.Vim.HostSystem of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostSystem : EntityViewBase
    {
        public HostHardwareInfo Hardware { get; set; }
        public HostListSummary Summary { get; set; }
        public HostConfigInfo Config { get; set; }
        public HostRuntimeInfo Runtime { get; set; }
        public ManagedObjectReference[] Datastore { get; set; }
        public ManagedObjectReference[] Vm { get; set; }
    }
}
