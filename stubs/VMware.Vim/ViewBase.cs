// Stands in for VMware.Vim.ViewBase of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ViewBase
    {
        public ManagedObjectReference MoRef { get; set; }
    }
}
