namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class LsColumnSet
    {
        public static class SecurityRuleTable
        {
            public const string Access = "Access";
            public const string AzureId = "AzureId";
            public const string Description = "Description";
            public const string DestinationAddressPrefix = "DestinationAddressPrefix";
            public const string DestinationPortRange = "DestinationPortRange";
            public const string Direction = "Direction";
            public const string Id = "Id";
            public const string Name = "Name";
            public const string NetworkSecurityGroupId = "NetworkSecurityGroupId";
            public const string Priority = "Priority";
            public const string Protocol = "Protocol";
            public const string ProvisioningState = "ProvisioningState";
            public const string RuleType = "RuleType";
            public const string SourceAddressPrefix = "SourceAddressPrefix";
            public const string SourcePortRange = "SourcePortRange";
        }
    }
}
