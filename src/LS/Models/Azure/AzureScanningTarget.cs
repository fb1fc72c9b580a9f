namespace LS.Models.Azure
{
    /// <summary>
    /// An Azure subscription to scan (dbo.AzureScanningTargets).
    /// </summary>
    public class AzureScanningTarget : ScanningTarget
    {
        public string Name { get; set; }
    }
}
