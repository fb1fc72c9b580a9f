namespace LS.Models
{
    /// <summary>
    /// The installation's scanning server as the licence and installer pages describe it: the
    /// server, how many scans it runs and how many assets there are.
    /// </summary>
    public class ScanserverInfo
    {
        public ScanServer Scanserver { get; set; }
        public int CurrentScans { get; set; }
        public int AssetCount { get; set; }
    }
}
