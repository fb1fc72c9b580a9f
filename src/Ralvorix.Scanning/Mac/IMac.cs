namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// An asset that can carry the result of a Mac scan.
    /// </summary>
    public interface IMac
    {
        /// <summary>What the Mac scan (over SSH or by the agent) found.</summary>
        MacScanResult MacScanResult { get; set; }
    }
}
