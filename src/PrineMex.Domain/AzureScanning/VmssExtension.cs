namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by VmssExtensionMap.
    /// </summary>
    public class VmssExtension
    {
        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string TypeHandlerVersion { get; set; }

        public bool IsAutoUpgradeMinorVersionEnabled { get; set; }

        public string PublisherName { get; set; }

        public string ProvisioningState { get; set; }
    }
}
