using System;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// The performance counters a scan reads, as flags; stored as a bigint (the Metrics column of a
    /// performance counter target).
    /// </summary>
    [Flags]
    public enum PerformanceMetrics : long
    {
        None = 0,

        CpuUsage = 1L << 0,

        Free = 1L << 1,
        TotalSize = 1L << 2,
        Utilisation = 1L << 3,

        DiskBytesPerSec = 1L << 4,
        DiskCompressionBytesPerSec = 1L << 5,
        DiskExtendedLetencyPerSec = 1L << 6,
        DiskPercentageDiskTime = 1L << 7,
        DiskReads = 1L << 8,
        DiskTotalSize = 1L << 9,
        DiskTransfers = 1L << 10,
        DiskUtilisation = 1L << 11,
        DiskWrites = 1L << 12,

        NetworkBytesReceivedPerSec = 1L << 13,
        NetworkBytesSentPerSec = 1L << 14,
        NetworkBytesTotalPerSec = 1L << 15,
        NetworkRxPerSec = 1L << 16,
        NetworkTxPerSec = 1L << 17,
        NetworkUtilisation = 1L << 18,

        AllMemoryMetrics = Free | TotalSize | Utilisation,

        AllDiskMetrics = DiskBytesPerSec | DiskCompressionBytesPerSec | DiskExtendedLetencyPerSec | DiskPercentageDiskTime
            | DiskReads | DiskTotalSize | DiskTransfers | DiskUtilisation | DiskWrites,

        AllTrafficMetrics = NetworkBytesReceivedPerSec | NetworkBytesSentPerSec | NetworkBytesTotalPerSec
            | NetworkRxPerSec | NetworkTxPerSec | NetworkUtilisation,

        AllMetrics = CpuUsage | AllMemoryMetrics | AllDiskMetrics | AllTrafficMetrics,

        All = AllMetrics,

        Base = AllMetrics
    }
}
