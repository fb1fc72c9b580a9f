using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the Azure inventory the scanning service writes through its EF maps of
    /// AzureScanning: resource groups (tblAzureResourceGroup, scanned as assets), virtual
    /// machines (also assets), their data disks, extensions and network interfaces, and the
    /// disks, networks and network security groups of a resource group.
    /// </summary>
    public class AzureRepository
    {
        // Tables of the maps whose names the service takes from its string decoder
        // (VirtualMachineExtensionMap, SubnetMap) or from constants (ApiConstants of
        // NetworkInterfaceIpConfigurationMap, Table/LsColumnSet of SecurityRuleMap).
        private const string ExtensionTable = "[_544606364].[_544619021]";
        private const string SubnetTable = "[_544606364].[_544619215]";
        private const string IpConfigurationTable = "Azure.NetworkInterfaceIpConfigurations";
        private const string SecurityRuleTable = "dbo.SecurityRule";

        private const string VmSelect = @"SELECT Id, AssetId, ResourceGroupId, AzureId, Name, Region, Tags, ProvisioningState, PowerState, Size, LicenseType,
    MemoryInMb, NumberOfCores, OsDiskSizeInMb, OsType, OsName, OsVersion
FROM dbo.AzureVirtualMachine";

        private const string NetworkInterfaceSelect = @"SELECT Id, ResourceGroupId, AzureVirtualMachineId, NetworkSecurityGroupId, AzureId, Name, Region, Tags,
    ProvisioningState, MacAddress, IsAcceleratedNetworkingEnabled, IsIpForwardingEnabled, IsPrimaryNetworkInterface, InternalDnsNameLabel,
    InternalDomainNameSuffix, InternalFqdn, DnsServersInternal, AppliedDnsServersInternal
FROM dbo.NetworkInterfaces";

        private const string IpConfigurationSelect = @"SELECT c.NetworkInterfaceIpConfigurationId, c.NetworkInterfaceId, c.Name, c.ProvisioningState, c.PrivateIpAddress,
    c.PrivateIpAddressVersion, c.PrivateIpAllocationMethod, c.IsPrimary, c.PublicIpAddress, c.PublicIpAddressVersion, c.PublicIpAllocationMethod,
    c.Fqdn, c.ReverseFqdn, c.LeafDomainLabel, c.IdleTimeoutInMinutes, c.HasAssignedLoadBalancer
FROM " + IpConfigurationTable + " c INNER JOIN dbo.NetworkInterfaces n ON n.Id = c.NetworkInterfaceId";

        private const string DiskSelect = @"SELECT Id, AzureId, ResourceGroupId, Name, Region, TagsInternal, ProvisioningState, CreationMethod, OsType, DiskSizeGb,
    StorageAccountType, CreationSourceType, TimeCreated
FROM dbo.Disks";

        public DataTable GetVmByAssetId(int assetId)
        {
            return DB.ExecuteDataset(VmSelect + " WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetVmsByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(VmSelect + " WHERE ResourceGroupId = @resourceGroupId ORDER BY Name", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetResourceGroupByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT AzureObjectID, AssetId, AzureResourceGroupId, AzureResourceGroupName, Region, Tags, ProvisioningState, AzureSubscriptionId
FROM dbo.tblAzureResourceGroup WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// Data disks of a virtual machine joined to the managed disk behind each (the disk's
        /// columns are null for an unmanaged disk).
        /// </summary>
        public DataTable GetDataDisksByVmId(int vmId)
        {
            return DB.ExecuteDataset(@"SELECT dd.Id AS DataDiskId, dd.AzureVirtualMachineId, dd.DiskId, dd.DiskType, dd.Lun, dd.VhdUri, dd.ImageUri,
    dd.IsWriteAcceleratorEnabled, dd.IsDiskEncryptionEnabled, dd.CachingType, d.Id, d.AzureId, d.ResourceGroupId, d.Name, d.Region,
    d.TagsInternal, d.ProvisioningState, d.CreationMethod, d.OsType, d.DiskSizeGb, d.StorageAccountType, d.CreationSourceType, d.TimeCreated
FROM dbo.DataDisks dd LEFT OUTER JOIN dbo.Disks d ON d.Id = dd.DiskId
WHERE dd.AzureVirtualMachineId = @vmId ORDER BY dd.Lun", DB.NewDBParameter("@vmId", vmId));
        }

        public DataTable GetExtensionsByVmId(int vmId)
        {
            return DB.ExecuteDataset(@"SELECT [_544612679] AS Id, [_544613876] AS AzureVirtualMachineId, [_544606302] AS Name, [_544606881] AS Type,
    [_544619059] AS TypeHandlerVersion
FROM " + ExtensionTable + " WHERE [_544613876] = @vmId ORDER BY [_544606302]", DB.NewDBParameter("@vmId", vmId));
        }

        public DataTable GetNetworkInterfacesByVmId(int vmId)
        {
            return DB.ExecuteDataset(NetworkInterfaceSelect + " WHERE AzureVirtualMachineId = @vmId ORDER BY Name", DB.NewDBParameter("@vmId", vmId));
        }

        public DataTable GetNetworkInterfacesByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(NetworkInterfaceSelect + " WHERE ResourceGroupId = @resourceGroupId ORDER BY Name", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetIpConfigurationsByVmId(int vmId)
        {
            return DB.ExecuteDataset(IpConfigurationSelect + " WHERE n.AzureVirtualMachineId = @vmId", DB.NewDBParameter("@vmId", vmId));
        }

        public DataTable GetIpConfigurationsByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(IpConfigurationSelect + " WHERE n.ResourceGroupId = @resourceGroupId", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetDisksByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(DiskSelect + " WHERE ResourceGroupId = @resourceGroupId ORDER BY Name", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetNetworksByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(@"SELECT Id, AzureId, ResourceGroupId, Name, Region, Tags, ProvisioningState, IsDDoSProtectionEnabled, IsVmProtectionEnabled
FROM dbo.AzureNetwork WHERE ResourceGroupId = @resourceGroupId ORDER BY Name", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetSubnetsByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(@"SELECT s.[_544612679] AS Id, s.[_544619234] AS NetworkId, s.[_544614041] AS NetworkSecurityGroupId,
    s.[_544613372] AS AzureId, s.[_544606302] AS Name, s.[_544606918] AS Region, s.[_544613143] AS ProvisioningState,
    s.[_544619257] AS AddressPrefix
FROM " + SubnetTable + @" s INNER JOIN dbo.AzureNetwork n ON n.Id = s.[_544619234]
WHERE n.ResourceGroupId = @resourceGroupId ORDER BY s.[_544606302]", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetNetworkSecurityGroupsByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(@"SELECT Id, AzureId, ResourceGroupId, Name, Region, Tags, ProvisioningState
FROM dbo.AzureNetworkSecurityGroup WHERE ResourceGroupId = @resourceGroupId ORDER BY Name", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        public DataTable GetSecurityRulesByResourceGroupId(int resourceGroupId)
        {
            return DB.ExecuteDataset(@"SELECT r.Id, r.NetworkSecurityGroupId, r.Name, r.RuleType, r.Access, r.Priority, r.Description, r.Direction, r.Protocol,
    r.DestinationPortRange, r.SourcePortRange, r.DestinationAddressPrefix, r.SourceAddressPrefix
FROM " + SecurityRuleTable + @" r INNER JOIN dbo.AzureNetworkSecurityGroup g ON g.Id = r.NetworkSecurityGroupId
WHERE g.ResourceGroupId = @resourceGroupId", DB.NewDBParameter("@resourceGroupId", resourceGroupId));
        }

        /// <summary>
        /// How many network interfaces, data disks and extensions the virtual machine of an
        /// asset has (one row; all 0 when the asset is no Azure virtual machine).
        /// </summary>
        public DataTable GetVmSectionCounts(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT
    (SELECT COUNT(*) FROM dbo.NetworkInterfaces n INNER JOIN dbo.AzureVirtualMachine vm ON vm.Id = n.AzureVirtualMachineId WHERE vm.AssetId = @assetId) AS NetworkCount,
    (SELECT COUNT(*) FROM dbo.DataDisks dd INNER JOIN dbo.AzureVirtualMachine vm ON vm.Id = dd.AzureVirtualMachineId WHERE vm.AssetId = @assetId) AS DiskCount,
    (SELECT COUNT(*) FROM " + ExtensionTable + @" e INNER JOIN dbo.AzureVirtualMachine vm ON vm.Id = e.[_544613876] WHERE vm.AssetId = @assetId) AS ExtensionCount",
                DB.NewDBParameter("@assetId", assetId));
        }
    }
}
