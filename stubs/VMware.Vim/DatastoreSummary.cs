// Stands in for VMware.Vim.DatastoreSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class DatastoreSummary
    {
        public ManagedObjectReference Datastore { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
        public long? Uncommitted { get; set; }
        public bool Accessible { get; set; }
        public bool? MultipleHostAccess { get; set; }
        public string Type { get; set; }
        public string MaintenanceMode { get; set; }
    }
}
