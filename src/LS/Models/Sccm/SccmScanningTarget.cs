namespace LS.Models.Sccm
{
    /// <summary>
    /// An SCCM server to scan (Sccm.ScanningTargets).
    /// </summary>
    public class SccmScanningTarget : ScanningTarget
    {
        public string Name { get; set; }
    }
}
