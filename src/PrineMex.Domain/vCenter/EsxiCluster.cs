using System.Collections.Generic;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by EsxiClusterMap.
    /// </summary>
    public class EsxiCluster
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int DatacenterId { get; set; }

        public int? TotalCpu { get; set; }

        public long? TotalMemory { get; set; }

        public int? NumCpuCores { get; set; }

        public int? NumCpuThreads { get; set; }

        public int? EffectiveCpu { get; set; }

        public long? EffectiveMemory { get; set; }

        public int? NumHosts { get; set; }

        public int? NumEffectiveHosts { get; set; }

        public string OverallStatus { get; set; }

        public string ParentFolder { get; set; }

        public string InternalKey { get; set; }

        public virtual List<Esxi> Hosts { get; set; } = new List<Esxi>();
    }
}
