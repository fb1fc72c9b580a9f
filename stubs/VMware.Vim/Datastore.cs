// Stands in for VMware.Vim.Datastore of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class Datastore : EntityViewBase
    {
        public DatastoreSummary Summary { get; set; }
        public DatastoreInfo Info { get; set; }
    }
}
