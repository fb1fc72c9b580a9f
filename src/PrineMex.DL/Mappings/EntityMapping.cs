namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class EntityMapping
    {
        public const string AzureSchema = "Azure";
        public const string C_Id = "Id";
        public const string C_InstanceId = "InstanceId";
        public const string C_IsBootDiagnosticsEnabled = "IsBootDiagnosticsEnabled";
        public const string C_IsLatestScaleSetUpdateApplied = "IsLatestScaleSetUpdateApplied";
        public const string C_IsManagedDiskEnabled = "IsManagedDiskEnabled";
        public const string C_Name = "Name";
        public const string C_PowerState = "PowerState";
        public const string C_ProvisioningState = "ProvisioningState";
        public const string C_Region = "Region";
        public const string C_Size = "Size";
        public const string C_Tags = "Tags";
        public const string C_VirtualMachineScaleSetId = "VirtualMachineScaleSetId";
        public const string T_AzureVmssInstance = "AzureVmssInstance";
        public const string T_Bool = "bit";
        public const string T_Int = "int";
        public const string T_Str = "nvarchar";
    }
}
