namespace PrineMex.Domain
{
    /// <summary>
    /// The stage a queued scan target is in (the service's scan progress, tLecScanningQueue.ScanType).
    /// </summary>
    public enum ScanProgressType
    {
        Pending = 0,
        IpAddress,
        IPScan,
        Pinging,
        Dispatching,
        ScansRunning,
        LanIpScan,
        LanWindows,
        LanCached,
        /// <summary>A computer waiting in the computer scan queue.</summary>
        InQueue
    }
}
