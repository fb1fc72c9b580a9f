namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// The marketplace image a virtual machine was created from; stored in the virtual machine's
    /// own row (a complex type).
    /// </summary>
    public class DiskImage
    {
        public string Offer { get; set; }

        public string Publisher { get; set; }

        public string Sku { get; set; }

        public string Version { get; set; }
    }
}
