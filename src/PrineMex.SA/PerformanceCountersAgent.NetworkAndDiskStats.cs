/*
 * Reads WMI performance rows and turns each requested counter into a ScanMetric named after the
 * row's normalized instance name. The network method enumerates a searcher built by the caller,
 * while the disk method builds and disposes its own searcher over physicalDiskQuery. Each row
 * yields at most one metric per requested flag, in a fixed order, and counter values are read as
 * uint and widened through double to float.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using System;
using System.Collections.Generic;
using System.Management;

namespace PrineMex.SA
{
    public partial class PerformanceCountersAgent : IPerformanceCountersAgent
    {
        /// <summary>
        /// The searcher is left for the caller to dispose; only the result enumerator is disposed
        /// here, when enumeration finishes or the consumer disposes the iterator. For example,
        /// requesting NetworkBytesTotalPerSec together with NetworkBytesSentPerSec yields two
        /// metrics per adapter row, total before sent.
        /// </summary>
        public IEnumerable<ScanMetric> ProcessNetworkPerformanceStats(ManagementObjectSearcher performanceStats, PerformanceMetrics requestedMetrics)
        {
            var performanceStatsResult = performanceStats.Get().GetEnumerator();
            using var dispose = performanceStatsResult;
            string metricName;
            ManagementBaseObject props;

            while (performanceStatsResult.MoveNext())
            {
                props = performanceStatsResult.Current;
                metricName = NormalizeInstanceName(GetPropertyOrDefault<string>(props, nameof(NetworkPerformanceProperties.Name)));

                if (requestedMetrics.HasFlag(PerformanceMetrics.NetworkBytesTotalPerSec))
                {
                    yield return new ScanMetric(metricName, PerformanceMetrics.NetworkBytesTotalPerSec, (float)Convert.ToDouble(GetPropertyOrDefault<uint>(props, nameof(NetworkPerformanceProperties.BytesTotalPerSec))));
                }
                if (requestedMetrics.HasFlag(PerformanceMetrics.NetworkBytesReceivedPerSec))
                {
                    yield return new ScanMetric(metricName, PerformanceMetrics.NetworkBytesReceivedPerSec, (float)Convert.ToDouble(GetPropertyOrDefault<uint>(props, nameof(NetworkPerformanceProperties.BytesReceivedPerSec))));
                }
                if (requestedMetrics.HasFlag(PerformanceMetrics.NetworkBytesSentPerSec))
                {
                    yield return new ScanMetric(metricName, PerformanceMetrics.NetworkBytesSentPerSec, (float)Convert.ToDouble(GetPropertyOrDefault<uint>(props, nameof(NetworkPerformanceProperties.BytesSentPerSec))));
                }
            }
        }

        /// <summary>
        /// Disk metrics are queried with physicalDiskQuery (the _Total physical disk row), and the
        /// row name is read through the NetworkPerformanceProperties.Name key.
        /// </summary>
        public IEnumerable<ScanMetric> ProcessDiskPerformanceStats(ManagementScope scope, PerformanceMetrics requestedMetrics)
        {
            // The searcher belongs to this iterator and is released when enumeration ends, so each
            // new enumeration of the result runs the query again.
            using var performanceStats = new ManagementObjectSearcher(scope, physicalDiskQuery);
            var performanceStatsResult = performanceStats.Get().GetEnumerator();
            using var dispose = performanceStatsResult;
            string metricName;
            ManagementBaseObject props;
            while (performanceStatsResult.MoveNext())
            {
                props = performanceStatsResult.Current;
                metricName = NormalizeInstanceName(GetPropertyOrDefault<string>(props, nameof(NetworkPerformanceProperties.Name)));

                if (requestedMetrics.HasFlag(PerformanceMetrics.DiskExtendedLetencyPerSec))
                {
                    // Average seconds per transfer is read as a uint like the other counters and
                    // reported under the latency metric.
                    yield return new ScanMetric(metricName, PerformanceMetrics.DiskExtendedLetencyPerSec, (float)Convert.ToDouble(GetPropertyOrDefault<uint>(props, nameof(DiskPerformanceProperties.AvgDiskSecPerTransfer).ToString())));
                }

                if (requestedMetrics.HasFlag(PerformanceMetrics.DiskBytesPerSec))
                {
                    yield return new ScanMetric(metricName, PerformanceMetrics.DiskBytesPerSec, (float)Convert.ToDouble(GetPropertyOrDefault<uint>(props, nameof(DiskPerformanceProperties.DiskBytesPerSec).ToString())));
                }

                // If compression is not available, defaults to percentage disk time - indicates disk is busy reading and writing
                if (requestedMetrics.HasFlag(PerformanceMetrics.DiskCompressionBytesPerSec))
                {
                    // The requested flag and the emitted metric differ here: asking for
                    // DiskCompressionBytesPerSec yields a DiskPercentageDiskTime metric read from
                    // PercentDiskTime.
                    yield return new ScanMetric(metricName, PerformanceMetrics.DiskPercentageDiskTime, (float)Convert.ToDouble(GetPropertyOrDefault<uint>(props, nameof(DiskPerformanceProperties.PercentDiskTime).ToString())));
                }

                metricName = null;
                props = null;
            }
        }
    }
}
