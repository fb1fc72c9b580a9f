using System;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// The metric groups a performance counter target collects, as sums of <see cref="PerformanceMetrics"/> flags
    /// (PerformanceCounterTarget.Metrics).
    /// </summary>
    [Flags]
    public enum PerformanceCounterMetrics : long
    {
        /// <summary>Processor, memory and network.</summary>
        Default = PerformanceMetrics.CpuUsage | PerformanceMetrics.AllMemoryMetrics | PerformanceMetrics.AllTrafficMetrics,

        PhysicalDisk = PerformanceMetrics.AllDiskMetrics,

        /// <summary>The scanning queue of the service itself.</summary>
        ScanningQueue = 1L << 19
    }
}
