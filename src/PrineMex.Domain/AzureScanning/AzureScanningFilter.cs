namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by AzureScanningFilterMap.
    /// </summary>
    public class AzureScanningFilter
    {
        public int Id { get; set; }

        public int ScanningTargetId { get; set; }

        public string Filter { get; set; }

        public AzureFilterType Type { get; set; }
    }
}
