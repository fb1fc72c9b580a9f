using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixHostMap.
    /// </summary>
    public class CitrixHost
    {
        public int HostId { get; set; }

        public int? PoolId { get; set; }

        public int AssetId { get; set; }

        public string Hostname { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsMaster { get; set; }

        public string Address { get; set; }

        public int? CrashDumpStorageId { get; set; }

        public string Edition { get; set; }

        public bool? Enabled { get; set; }

        public string ExternalAuthenticationServiceName { get; set; }

        public string ExternalAuthenticationType { get; set; }

        public int? LocalCacheStorageId { get; set; }

        public long? MemoryOverhead { get; set; }

        public string PowerOnMode { get; set; }

        public string SchedulerPolicy { get; set; }

        public bool? SslLegacy { get; set; }

        public int? SuspendImageStorageId { get; set; }

        public string Tags { get; set; }

        public string Display { get; set; }

        public DateTime? LastUpdated { get; set; }

        public bool? Live { get; set; }

        public long? MemoryFree { get; set; }

        public long? MemoryTotal { get; set; }

        public string HostUuid { get; set; }

        public string CrashDumpStorageRef { get; set; }

        public string LocalCacheStorageRef { get; set; }

        public string SuspendImageStorageRef { get; set; }

        public Asset Asset { get; set; }

        public virtual ICollection<CitrixStorage> Storages { get; set; } = new List<CitrixStorage>();

        public virtual ICollection<CitrixGuest> Guests { get; set; } = new List<CitrixGuest>();

        public virtual ICollection<CitrixPhysicalInterface> PhysicalInterfaces { get; set; } = new List<CitrixPhysicalInterface>();

        public virtual ICollection<CitrixPci> Pcis { get; set; } = new List<CitrixPci>();

        public virtual List<CitrixHostExtraInfo> ExtraInfos { get; set; } = new List<CitrixHostExtraInfo>();

        public virtual ICollection<CitrixHostPatch> Patches { get; set; } = new List<CitrixHostPatch>();

        public virtual ICollection<CitrixHostPhysicalCpu> PhysicalCpus { get; set; } = new List<CitrixHostPhysicalCpu>();

        public virtual ICollection<CitrixHostCrashDump> CrashDumps { get; set; } = new List<CitrixHostCrashDump>();

        public virtual CitrixPool Pool { get; set; }
    }
}
