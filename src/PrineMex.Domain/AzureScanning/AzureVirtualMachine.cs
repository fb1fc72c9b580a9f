using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by AzureVirtualMachineMap.2, AzureVirtualMachineMap.
    /// </summary>
    public class AzureVirtualMachine : IHasResourceGroup
    {
        public int Id { get; set; }

        public string AzureId { get; set; }

        public int ResourceGroupId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public string Plan { get; set; }

        public string VmId { get; set; }

        public string VmSize { get; set; }

        public string LicenseType { get; set; }

        public string AvailabilityZone { get; set; }

        public string VirtualMachineAgentVersion { get; set; }

        public string OsType { get; set; }

        public string StorageAccountType { get; set; }

        public string CreationSourceType { get; set; }

        public string Made { get; set; }

        public string Model { get; set; }

        public string Version { get; set; }

        public string Sku { get; set; }

        public DateTime? TimeCreated { get; set; }

        public string ComputerName { get; set; }

        public long? OsSerialNumber { get; set; }

        public string PowerState { get; set; }

        public string DiskControllerType { get; set; }

        public bool? EncryptionAtHost { get; set; }

        public string OsBoxState { get; set; }

        public string DisplayName { get; set; }

        public string VmPrivateIpAddress { get; set; }

        public string VmPublicIpAddress { get; set; }

        public int? AzureVirtualMachineTypeId { get; set; }

        public int AzureOperatingSystemId { get; set; }

        public int AzureCloudConnectorId { get; set; }

        public DateTime? LastDiscoveryDateTime { get; set; }

        public bool? Deleted { get; set; }

        public bool? Used { get; set; }

        public int AssetId { get; set; }

        public string BootDiagnosticsStorageUri { get; set; }

        public bool IsBootDiagnosticsEnabled { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public bool IsManagedServiceIdentityEnabled { get; set; }

        public string Size { get; set; }

        public int MaxDataDiskCount { get; set; }

        public int MemoryInMb { get; set; }

        public int NumberOfCores { get; set; }

        public int OsDiskSizeInMb { get; set; }

        public int ResourceDiskSizeInMb { get; set; }

        public string ManagedServiceIdentityType { get; set; }

        public string OsName { get; set; }

        public string OsVersion { get; set; }

        public string Zones { get; set; }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }

        public virtual List<DataDisk> DataDisks { get; set; } = new List<DataDisk>();

        public virtual List<NetworkInterface> NetworkInterfaces { get; set; } = new List<NetworkInterface>();

        public virtual Asset Asset { get; set; }

        public virtual List<VirtualMachineExtension> Extensions { get; set; } = new List<VirtualMachineExtension>();

        public DiskImage DiskImage { get; set; } = new DiskImage();

        /// <summary>
        /// The machine's private IP address, else that of its primary network interface's primary configuration.
        /// </summary>
        public string GetIpAddress()
        {
            if (!string.IsNullOrWhiteSpace(VmPrivateIpAddress))
            {
                return VmPrivateIpAddress;
            }

            var configurations = GetPrimaryNetworkInterface()?.IpConfigurations;
            return (configurations?.FirstOrDefault(c => c.IsPrimary) ?? configurations?.FirstOrDefault())?.PrivateIpAddress;
        }

        /// <summary>
        /// The MAC address of the primary network interface (else of the first one that has one).
        /// </summary>
        public string GetMacAddress()
        {
            var primary = GetPrimaryNetworkInterface();
            return !string.IsNullOrWhiteSpace(primary?.MacAddress) ? primary.MacAddress : GetMacAddresses().FirstOrDefault();
        }

        /// <summary>
        /// The MAC addresses of all network interfaces, each once.
        /// </summary>
        public List<string> GetMacAddresses()
        {
            return (NetworkInterfaces ?? new List<NetworkInterface>()).Select(n => n.MacAddress).Where(m => !string.IsNullOrWhiteSpace(m)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        private NetworkInterface GetPrimaryNetworkInterface()
        {
            return NetworkInterfaces?.FirstOrDefault(n => n.IsPrimaryNetworkInterface) ?? NetworkInterfaces?.FirstOrDefault();
        }
    }
}
