namespace LS.DAL.Windows
{
    /// <summary>
    /// The Windows cluster event log the scanning service collects (tblWindowsClusterLog); the
    /// asset pages show it through the web50HyperVGetWindowsClusterLog* reports.
    /// </summary>
    public class WindowsClusterLogRepository
    {
    }
}
