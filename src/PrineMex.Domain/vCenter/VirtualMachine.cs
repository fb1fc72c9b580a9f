using PrineMex.Utilities.BaseClasses;
using System.Linq;
using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VmwareGuestMap.
    /// </summary>
    public class VirtualMachine
    {
        public int Id { get; set; }

        public int? AssetId { get; set; }

        public string ConfigName { get; set; }

        public int? NumCpu { get; set; }

        public string IsRunning { get; set; }

        public byte? ToolsRunningStatus { get; set; }

        public string ToolsVersion { get; set; }

        public byte? ToolsVersionStatus { get; set; }

        public byte? ToolsStatus { get; set; }

        public int? HostId { get; set; }

        public string MacAddress { get; set; }

        public string InternalKey { get; set; }

        public string EsxiKey { get; set; }

        public DateTime? BootTime { get; set; }

        public string GuestId { get; set; }

        public string GuestFullName { get; set; }

        public string HostName { get; set; }

        public string Version { get; set; }

        public string Ipv4Address { get; set; }

        public decimal? MemorySizeMb { get; set; }

        public int? NumEthernetCards { get; set; }

        public int? NumVirtualDisks { get; set; }

        public string Uuid { get; set; }

        public string InstanceUuid { get; set; }

        public long? UnsharedStorage { get; set; }

        public int? DatastoreClusterDrsVmOverrideId { get; set; }

        public AssetTypes? AssetType { get; set; }

        public List<AssetMacAddress> AssetMacAddresses { get; set; } = new List<AssetMacAddress>();

        public string DomainName { get; set; }

        public string Fqdn { get; set; }

        public bool IsExcluded { get; set; }

        public virtual ICollection<Snapshot> Snapshots { get; set; } = new List<Snapshot>();

        public virtual Esxi Host { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<VmwareGuestNetwork> NetworkDevices { get; set; } = new List<VmwareGuestNetwork>();

        /// <summary>
        /// The MAC address of the machine: its own, else the first of its network cards (not stored).
        /// </summary>
        public string GetMacAddress => !string.IsNullOrWhiteSpace(MacAddress) ? MacAddress : AssetMacAddresses?.Select(m => m.Mac).FirstOrDefault(m => !string.IsNullOrWhiteSpace(m));

        /// <summary>
        /// The IPv4 address of the machine: its own, else the first of its network cards (not stored).
        /// </summary>
        public string GetIpAddress => !string.IsNullOrWhiteSpace(Ipv4Address) ? Ipv4Address : NetworkDevices?.Select(n => n.IpAddress).FirstOrDefault(a => !string.IsNullOrWhiteSpace(a));

        /// <summary>
        /// The id vCenter knows the machine by: its BIOS UUID, else its instance UUID.
        /// </summary>
        public string GetUniqueIdentifier()
        {
            return !string.IsNullOrWhiteSpace(Uuid) ? Uuid : InstanceUuid;
        }
    }
}
