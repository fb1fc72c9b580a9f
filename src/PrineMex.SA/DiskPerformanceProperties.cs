namespace PrineMex.SA
{
    /// <summary>
    /// The properties of Win32_PerfFormattedData_PerfDisk_PhysicalDisk that the scan reads (WMI
    /// property names ignore case).
    /// </summary>
    public enum DiskPerformanceProperties
    {
        Name,
        AvgDiskSecPerTransfer,
        DiskBytesPerSec,
        PercentDiskTime,
        DiskReadsPerSec,
        DiskWritesPerSec,
        DiskTransfersPerSec
    }
}
