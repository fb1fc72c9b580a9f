namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class ApiConstants
    {
        public const string AzureIdColumn = "AzureId";
        public const string AzureSchema = "Azure";
        public const string BitType = "bit";
        public const string FqdnColumn = "Fqdn";
        public const string HasAssignedLoadBalancerColumn = "HasAssignedLoadBalancer";
        public const string IdleTimeoutInMinutesColumn = "IdleTimeoutInMinutes";
        public const string IntType = "int";
        public const string IsPrimaryColumn = "IsPrimary";
        public const string LeafDomainLabelColumn = "LeafDomainLabel";
        public const string NVarCharType = "nvarchar";
        public const string NameColumn = "Name";
        public const string NetworkInterfaceIdColumn = "NetworkInterfaceId";
        public const string NetworkInterfaceIpConfigurationIdColumn = "NetworkInterfaceIpConfigurationId";
        public const string NetworkInterfaceIpConfigurationsTable = "NetworkInterfaceIpConfigurations";
        public const string PrivateIpAddressColumn = "PrivateIpAddress";
        public const string PrivateIpAddressVersionColumn = "PrivateIpAddressVersion";
        public const string PrivateIpAllocationMethodColumn = "PrivateIpAllocationMethod";
        public const string ProvisioningStateColumn = "ProvisioningState";
        public const string PublicIpAddressColumn = "PublicIpAddress";
        public const string PublicIpAddressVersionColumn = "PublicIpAddressVersion";
        public const string PublicIpAllocationMethodColumn = "PublicIpAllocationMethod";
        public const string ReverseFqdnColumn = "ReverseFqdn";
    }
}
