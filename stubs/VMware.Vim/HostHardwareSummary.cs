// Stands in for VMware.Vim.HostHardwareSummary of the vSphere .NET SDK (not served): a vSphere API data object with the
// properties 099's VCenterClient reads, filled from the vSphere web service's reply by VimXml.
using System;

namespace VMware.Vim
{
    public class HostHardwareSummary
    {
        public string Vendor { get; set; }
        public string Model { get; set; }
        public string Uuid { get; set; }
        public long MemorySize { get; set; }
        public string CpuModel { get; set; }
        public int CpuMhz { get; set; }
        public short NumCpuPkgs { get; set; }
        public short NumCpuCores { get; set; }
        public short NumCpuThreads { get; set; }
        public int NumNics { get; set; }
        public int NumHBAs { get; set; }
    }
}
