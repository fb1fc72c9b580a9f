using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by EsxiMap.
    /// </summary>
    public class Esxi
    {
        public int Id { get; set; }

        public int? AssetId { get; set; }

        public int? DatacenterId { get; set; }

        public int? EsxiClusterId { get; set; }

        public string Hostname { get; set; }

        public string InternalKey { get; set; }

        public bool? AdminDisabled { get; set; }

        public string DnsAddresses { get; set; }

        public string DefaultGateway { get; set; }

        public string DomainName { get; set; }

        public bool? Dhcp { get; set; }

        public string ConnectionState { get; set; }

        public string PowerState { get; set; }

        public DateTime? BootTime { get; set; }

        public long? UpTime { get; set; }

        public long? HostMaxVirtualDiskCapacity { get; set; }

        public string IpAddress { get; set; }

        public int? Port { get; set; }

        public string SslThumbprint { get; set; }

        public string ManagementServerIp { get; set; }

        public string Vendor { get; set; }

        public string Model { get; set; }

        public string Uuid { get; set; }

        public long? MemorySize { get; set; }

        public string CpuModel { get; set; }

        public int? CpuMhz { get; set; }

        public string CpuPackagesDescriptions { get; set; }

        public int? NumNics { get; set; }

        public int? NumHbas { get; set; }

        public string Serial { get; set; }

        public string BiosVersion { get; set; }

        public DateTime? BiosDate { get; set; }

        public int? NumCpuThreads { get; set; }

        public int? NumCpuPackages { get; set; }

        public int? NumCpuCores { get; set; }

        public string Version { get; set; }

        public string ParentFolder { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual List<Datastore> Datastores { get; set; } = new List<Datastore>();

        public virtual List<VirtualMachine> VirtualMachines { get; set; } = new List<VirtualMachine>();

        public virtual VmwareProductInfo ProductInfo { get; set; }

        public virtual List<VmwareNetwork> NetworkDevices { get; set; } = new List<VmwareNetwork>();

        /// <summary>
        /// The host's name with its domain ("esx01.example.local"); the bare name when it has no domain.
        /// </summary>
        public string FullHostName => string.IsNullOrWhiteSpace(DomainName) ? Hostname : Hostname + "." + DomainName;

        /// <summary>
        /// The MAC address of the host's first network device that has one (not stored).
        /// </summary>
        public string GetMacAddress => NetworkDevices?.Select(n => n.Mac).FirstOrDefault(m => !string.IsNullOrWhiteSpace(m));
    }
}
