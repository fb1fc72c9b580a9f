namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by VirtualMachineExtensionMap.
    /// </summary>
    public class VirtualMachineExtension
    {
        public int Id { get; set; }

        public int AzureVirtualMachineId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string TypeHandlerVersion { get; set; }
    }
}
