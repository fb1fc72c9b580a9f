using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Azure;

namespace LS.Controllers.Azure
{
    /// <summary>
    /// The Azure inventory behind an asset: a virtual machine with its disks, extensions and
    /// network interfaces, or a resource group with everything in it.
    /// </summary>
    public class AzureController
    {
        private readonly AzureRepository _repository;

        public AzureController(AzureRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The virtual machine scanned as the given asset, or null.
        /// </summary>
        public AzureVirtualMachine GetVmByAssetId(int assetId)
        {
            return _repository.GetVmByAssetId(assetId).Rows.Cast<DataRow>().Select(ToVirtualMachine).FirstOrDefault();
        }

        /// <summary>
        /// One row with the number of network interfaces (NetworkCount), data disks (DiskCount)
        /// and extensions (ExtensionCount) of the asset's virtual machine.
        /// </summary>
        public DataRow CheckForAzureMainPageData(int assetId)
        {
            DataTable counts = _repository.GetVmSectionCounts(assetId);
            return counts.Rows.Count == 0 ? null : counts.Rows[0];
        }

        public List<DataDisk> GetDataDisksByVmId(int vmId)
        {
            return _repository.GetDataDisksByVmId(vmId).Rows.Cast<DataRow>().Select(row => new DataDisk
            {
                Id = row.Value<int>("DataDiskId"),
                AzureVirtualMachineId = row.Value<int>("AzureVirtualMachineId"),
                DiskId = row.Value<int?>("DiskId"),
                DiskType = row.Value<string>("DiskType"),
                Lun = row.Value<int?>("Lun"),
                VhdUri = row.Value<string>("VhdUri"),
                ImageUri = row.Value<string>("ImageUri"),
                IsWriteAcceleratorEnabled = row.Value<bool>("IsWriteAcceleratorEnabled"),
                IsDiskEncryptionEnabled = row.Value<bool>("IsDiskEncryptionEnabled"),
                CachingType = row.Value<string>("CachingType"),
                Disk = row.HasValue("Id") ? ToDisk(row) : null
            }).ToList();
        }

        public List<VirtualMachineExtension> GetExtensionsByVmId(int vmId)
        {
            return _repository.GetExtensionsByVmId(vmId).Rows.Cast<DataRow>().Select(row => new VirtualMachineExtension
            {
                Id = row.Value<int>("Id"),
                AzureVirtualMachineId = row.Value<int>("AzureVirtualMachineId"),
                Name = row.Value<string>("Name"),
                Type = row.Value<string>("Type"),
                TypeHandlerVersion = row.Value<string>("TypeHandlerVersion")
            }).ToList();
        }

        public List<NetworkInterface> GetNetworkInterfacesByVmId(int vmId)
        {
            return ToNetworkInterfaces(_repository.GetNetworkInterfacesByVmId(vmId), _repository.GetIpConfigurationsByVmId(vmId));
        }

        /// <summary>
        /// The resource group scanned as the given asset, or null.
        /// </summary>
        public ResourceGroup GetResourceGroupByAssetId(int assetId)
        {
            return _repository.GetResourceGroupByAssetId(assetId).Rows.Cast<DataRow>().Select(row => new ResourceGroup
            {
                Id = row.Value<int>("AzureObjectID"),
                AssetId = row.Value<int>("AssetId"),
                AzureId = row.Value<string>("AzureResourceGroupId"),
                Name = row.Value<string>("AzureResourceGroupName"),
                Region = row.Value<string>("Region"),
                Tags = row.Value<string>("Tags"),
                ProvisioningState = row.Value<string>("ProvisioningState"),
                SubscriptionId = row.Value<string>("AzureSubscriptionId")
            }).FirstOrDefault();
        }

        public List<AzureVirtualMachine> GetAzureVMsByResourceGroup(int resourceGroupId)
        {
            return _repository.GetVmsByResourceGroupId(resourceGroupId).Rows.Cast<DataRow>().Select(ToVirtualMachine).ToList();
        }

        public List<Disk> GetDisksByResourceGroup(int resourceGroupId)
        {
            return _repository.GetDisksByResourceGroupId(resourceGroupId).Rows.Cast<DataRow>().Select(ToDisk).ToList();
        }

        public List<NetworkInterface> GetNetworkInterfacesByResourceGroup(int resourceGroupId)
        {
            return ToNetworkInterfaces(_repository.GetNetworkInterfacesByResourceGroupId(resourceGroupId), _repository.GetIpConfigurationsByResourceGroupId(resourceGroupId));
        }

        public List<Network> GetNetworksByResourceGroup(int resourceGroupId)
        {
            List<Subnet> subnets = _repository.GetSubnetsByResourceGroupId(resourceGroupId).Rows.Cast<DataRow>().Select(row => new Subnet
            {
                Id = row.Value<int>("Id"),
                NetworkId = row.Value<int>("NetworkId"),
                NetworkSecurityGroupId = row.Value<int?>("NetworkSecurityGroupId"),
                AzureId = row.Value<string>("AzureId"),
                Name = row.Value<string>("Name"),
                Region = row.Value<string>("Region"),
                ProvisioningState = row.Value<string>("ProvisioningState"),
                AddressPrefix = row.Value<string>("AddressPrefix")
            }).ToList();
            return _repository.GetNetworksByResourceGroupId(resourceGroupId).Rows.Cast<DataRow>().Select(row =>
            {
                var network = new Network
                {
                    Id = row.Value<int>("Id"),
                    AzureId = row.Value<string>("AzureId"),
                    ResourceGroupId = row.Value<int>("ResourceGroupId"),
                    Name = row.Value<string>("Name"),
                    Region = row.Value<string>("Region"),
                    Tags = row.Value<string>("Tags"),
                    ProvisioningState = row.Value<string>("ProvisioningState"),
                    IsDdosProtectionEnabled = row.Value<bool>("IsDDoSProtectionEnabled"),
                    IsVmProtectionEnabled = row.Value<bool>("IsVmProtectionEnabled")
                };
                network.Subnets = subnets.Where(x => x.NetworkId == network.Id).ToList();
                return network;
            }).ToList();
        }

        public List<NetworkSecurityGroup> GetNetworkSecurityGroupsByResourceGroup(int resourceGroupId)
        {
            List<SecurityRule> rules = _repository.GetSecurityRulesByResourceGroupId(resourceGroupId).Rows.Cast<DataRow>().Select(row => new SecurityRule
            {
                Id = row.Value<int>("Id"),
                NetworkSecurityGroupId = row.Value<int>("NetworkSecurityGroupId"),
                Name = row.Value<string>("Name"),
                RuleType = row.Value<string>("RuleType"),
                Access = row.Value<string>("Access"),
                Priority = row.Value<int>("Priority"),
                Description = row.Value<string>("Description"),
                Direction = row.Value<string>("Direction"),
                Protocol = row.Value<string>("Protocol"),
                DestinationPortRange = row.Value<string>("DestinationPortRange"),
                SourcePortRange = row.Value<string>("SourcePortRange"),
                DestinationAddressPrefix = row.Value<string>("DestinationAddressPrefix"),
                SourceAddressPrefix = row.Value<string>("SourceAddressPrefix")
            }).ToList();
            return _repository.GetNetworkSecurityGroupsByResourceGroupId(resourceGroupId).Rows.Cast<DataRow>().Select(row =>
            {
                var group = new NetworkSecurityGroup
                {
                    Id = row.Value<int>("Id"),
                    AzureId = row.Value<string>("AzureId"),
                    ResourceGroupId = row.Value<int>("ResourceGroupId"),
                    Name = row.Value<string>("Name"),
                    Region = row.Value<string>("Region"),
                    Tags = row.Value<string>("Tags"),
                    ProvisioningState = row.Value<string>("ProvisioningState")
                };
                group.SecurityRules = rules.Where(x => x.NetworkSecurityGroupId == group.Id).ToList();
                return group;
            }).ToList();
        }

        private static AzureVirtualMachine ToVirtualMachine(DataRow row)
        {
            return new AzureVirtualMachine
            {
                Id = row.Value<int>("Id"),
                AssetId = row.Value<int>("AssetId"),
                ResourceGroupId = row.Value<int>("ResourceGroupId"),
                AzureId = row.Value<string>("AzureId"),
                Name = row.Value<string>("Name"),
                Region = row.Value<string>("Region"),
                Tags = row.Value<string>("Tags"),
                ProvisioningState = row.Value<string>("ProvisioningState"),
                PowerState = row.Value<string>("PowerState"),
                Size = row.Value<string>("Size"),
                LicenseType = row.Value<string>("LicenseType"),
                MemoryInMb = row.Value<int>("MemoryInMb"),
                NumberOfCores = row.Value<int>("NumberOfCores"),
                OsDiskSizeInMb = row.Value<int>("OsDiskSizeInMb"),
                OsType = row.Value<string>("OsType"),
                OsName = row.Value<string>("OsName"),
                OsVersion = row.Value<string>("OsVersion")
            };
        }

        private static Disk ToDisk(DataRow row)
        {
            return new Disk
            {
                Id = row.Value<int>("Id"),
                AzureId = row.Value<string>("AzureId"),
                ResourceGroupId = row.Value<int>("ResourceGroupId"),
                Name = row.Value<string>("Name"),
                Region = row.Value<string>("Region"),
                Tags = row.Value<string>("TagsInternal"),
                ProvisioningState = row.Value<string>("ProvisioningState"),
                CreationMethod = row.Value<string>("CreationMethod"),
                OsType = row.Value<string>("OsType"),
                DiskSizeGb = row.Value<int?>("DiskSizeGb"),
                StorageAccountType = row.Value<string>("StorageAccountType"),
                CreationSourceType = row.Value<string>("CreationSourceType"),
                TimeCreated = row.Value<System.DateTime?>("TimeCreated")
            };
        }

        private static List<NetworkInterface> ToNetworkInterfaces(DataTable interfaces, DataTable ipConfigurations)
        {
            List<NetworkInterfaceIpConfiguration> configurations = ipConfigurations.Rows.Cast<DataRow>().Select(row => new NetworkInterfaceIpConfiguration
            {
                Id = row.Value<int>("NetworkInterfaceIpConfigurationId"),
                NetworkInterfaceId = row.Value<int>("NetworkInterfaceId"),
                Name = row.Value<string>("Name"),
                ProvisioningState = row.Value<string>("ProvisioningState"),
                PrivateIpAddress = row.Value<string>("PrivateIpAddress"),
                PrivateIpAddressVersion = row.Value<string>("PrivateIpAddressVersion"),
                PrivateIpAllocationMethod = row.Value<string>("PrivateIpAllocationMethod"),
                IsPrimary = row.Value<bool>("IsPrimary"),
                PublicIpAddress = row.Value<string>("PublicIpAddress"),
                PublicIpAddressVersion = row.Value<string>("PublicIpAddressVersion"),
                PublicIpAllocationMethod = row.Value<string>("PublicIpAllocationMethod"),
                Fqdn = row.Value<string>("Fqdn"),
                ReverseFqdn = row.Value<string>("ReverseFqdn"),
                LeafDomainLabel = row.Value<string>("LeafDomainLabel"),
                IdleTimeoutInMinutes = row.Value<int>("IdleTimeoutInMinutes"),
                HasAssignedLoadBalancer = row.Value<bool>("HasAssignedLoadBalancer")
            }).ToList();
            return interfaces.Rows.Cast<DataRow>().Select(row =>
            {
                var networkInterface = new NetworkInterface
                {
                    Id = row.Value<int>("Id"),
                    ResourceGroupId = row.Value<int>("ResourceGroupId"),
                    AzureVirtualMachineId = row.Value<int?>("AzureVirtualMachineId"),
                    NetworkSecurityGroupId = row.Value<int?>("NetworkSecurityGroupId"),
                    AzureId = row.Value<string>("AzureId"),
                    Name = row.Value<string>("Name"),
                    Region = row.Value<string>("Region"),
                    Tags = row.Value<string>("Tags"),
                    ProvisioningState = row.Value<string>("ProvisioningState"),
                    MacAddress = row.Value<string>("MacAddress"),
                    IsAcceleratedNetworkingEnabled = row.Value<bool>("IsAcceleratedNetworkingEnabled"),
                    IsIpForwardingEnabled = row.Value<bool>("IsIpForwardingEnabled"),
                    IsPrimaryNetworkInterface = row.Value<bool>("IsPrimaryNetworkInterface"),
                    InternalDnsNameLabel = row.Value<string>("InternalDnsNameLabel"),
                    InternalDomainNameSuffix = row.Value<string>("InternalDomainNameSuffix"),
                    InternalFqdn = row.Value<string>("InternalFqdn"),
                    DnsServers = row.Value<string>("DnsServersInternal"),
                    AppliedDnsServers = row.Value<string>("AppliedDnsServersInternal")
                };
                networkInterface.IpConfigurations = configurations.Where(x => x.NetworkInterfaceId == networkInterface.Id).ToList();
                return networkInterface;
            }).ToList();
        }
    }
}
