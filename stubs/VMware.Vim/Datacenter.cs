// Stands in for VMware.Vim.Datacenter of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class Datacenter : EntityViewBase
    {
        public ManagedObjectReference[] Datastore { get; set; }
        public ManagedObjectReference HostFolder { get; set; }
        public ManagedObjectReference VmFolder { get; set; }
    }
}
