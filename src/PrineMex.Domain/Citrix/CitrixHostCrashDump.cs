using System;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixHostCrashDumpMap.
    /// </summary>
    public class CitrixHostCrashDump
    {
        public int DumpId { get; set; }

        public int HostId { get; set; }

        public long Size { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
