// Stands in for VMware.Vim.ComputeResourceSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class ComputeResourceSummary
    {
        public int TotalCpu { get; set; }
        public long TotalMemory { get; set; }
        public short NumCpuCores { get; set; }
        public short NumCpuThreads { get; set; }
        public int EffectiveCpu { get; set; }
        public long EffectiveMemory { get; set; }
        public int NumHosts { get; set; }
        public int NumEffectiveHosts { get; set; }
        public ManagedEntityStatus OverallStatus { get; set; }
    }
}
