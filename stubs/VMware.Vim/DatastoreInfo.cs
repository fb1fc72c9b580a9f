// Stands in for VMware.Vim.DatastoreInfo of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class DatastoreInfo
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public long FreeSpace { get; set; }
        public long MaxFileSize { get; set; }
        public long? MaxVirtualDiskCapacity { get; set; }
        public long? MaxMemoryFileSize { get; set; }
        public DateTime? Timestamp { get; set; }
    }
}
