// Stands in for VMware.Vim.ComputeResource of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ComputeResource : EntityViewBase
    {
        public ComputeResourceSummary Summary { get; set; }
        public ManagedObjectReference[] Host { get; set; }
        public ManagedObjectReference[] Datastore { get; set; }
    }
}
