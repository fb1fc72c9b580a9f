namespace LS.DAL.HyperV
{
    /// <summary>
    /// The Hyper-V event log the scanning service collects (Ralvorix.HyperVLogs); the asset pages
    /// show it through the web50GetHyperVLog* reports.
    /// </summary>
    public class HyperVLogRepository
    {
    }
}
