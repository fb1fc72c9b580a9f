namespace LS.Models.Azure
{
    /// <summary>
    /// An extension installed on a virtual machine.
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
