namespace LS.Models.AirWatch
{
    /// <summary>
    /// An AirWatch environment to scan (EZC3.lscs_ScanningTargetAirWatch).
    /// </summary>
    public class AirWatchScanningTarget : ScanningTarget
    {
    }
}
