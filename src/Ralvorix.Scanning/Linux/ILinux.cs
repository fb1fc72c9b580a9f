namespace Ralvorix.Scanning.Linux
{
    /// <summary>
    /// An asset that can carry the result of a Linux scan.
    /// </summary>
    public interface ILinux
    {
        /// <summary>What the Linux scan (over SSH or by the agent) found.</summary>
        LinuxScanResult LinuxScanResult { get; set; }
    }
}
