namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by VmssInstanceMap.
    /// </summary>
    public class VmssInstance
    {
        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public string InstanceId { get; set; }

        public bool IsLatestScaleSetUpdateApplied { get; set; }

        public bool IsBootDiagnosticEnabled { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public string PowerState { get; set; }

        public string Size { get; set; }

        public string Tags { get; set; }
    }
}
