using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixGuestMap.
    /// </summary>
    public class CitrixGuest
    {
        public int GuestId { get; set; }

        public int? HostId { get; set; }

        public int AssetId { get; set; }

        public int? ApplianceId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long? Memory { get; set; }

        public long? CpuCount { get; set; }

        public string State { get; set; }

        public DateTime? LastUpdated { get; set; }

        public bool? Live { get; set; }

        public string HvmBootPolicy { get; set; }

        public double? HvmShadowMultiplier { get; set; }

        public string PciBus { get; set; }

        public string PvArguments { get; set; }

        public string PvBootloader { get; set; }

        public string PvBootloaderArguments { get; set; }

        public string PvKernel { get; set; }

        public string PvLegacyArguments { get; set; }

        public string PvRamdisk { get; set; }

        public string ActionsAfterCrash { get; set; }

        public string ActionsAfterReboot { get; set; }

        public string ActionsAfterShutdown { get; set; }

        public bool? HaAlwaysRun { get; set; }

        public string HaRestartPriority { get; set; }

        public long? HardwarePlatformVersion { get; set; }

        public string LastBootedRecord { get; set; }

        public long? MemoryDynamicMax { get; set; }

        public long? MemoryDynamicMin { get; set; }

        public long? MemoryOverhead { get; set; }

        public long? MemoryStaticMax { get; set; }

        public long? MemoryStaticMin { get; set; }

        public long? MemoryTarget { get; set; }

        public long? Order { get; set; }

        public string PowerState { get; set; }

        public long? ShutdownDelay { get; set; }

        public long? StartDelay { get; set; }

        public string Tags { get; set; }

        public long? UserVersion { get; set; }

        public long? Version { get; set; }

        public DateTime? InstallTime { get; set; }

        public DateTime? StartTime { get; set; }

        public string HostUuid { get; set; }

        public string VirtualInterfaceUuids { get; set; }

        public Asset Asset { get; set; }

        public string GuestUuid { get; set; }

        public virtual ICollection<CitrixVirtualInterface> VirtualInterfaces { get; set; } = new List<CitrixVirtualInterface>();

        public virtual List<CitrixGuestExtraInfo> ExtraInfos { get; set; } = new List<CitrixGuestExtraInfo>();

        public virtual ICollection<CitrixVirtualBlockDevice> VirtualBlockDevices { get; set; } = new List<CitrixVirtualBlockDevice>();
    }
}
