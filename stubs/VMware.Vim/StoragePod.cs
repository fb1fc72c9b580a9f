// Stands in for VMware.Vim.StoragePod of the vSphere .NET SDK (not served): a managed-object view with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class StoragePod : Folder
    {
        public StoragePodSummary Summary { get; set; }
        public PodStorageDrsEntry PodStorageDrsEntry { get; set; }
    }
}
