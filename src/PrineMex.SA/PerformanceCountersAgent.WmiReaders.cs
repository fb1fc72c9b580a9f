using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.SA
{
    /// <summary>
    /// The WMI readers of the performance counter scan: CPU, disk transfers, disk space, memory and
    /// network traffic of a Windows machine.
    /// </summary>
    public partial class PerformanceCountersAgent
    {
        private static readonly ObjectQuery physicalDiskQuery = new ObjectQuery($@"SELECT * FROM {WmiClasses.Win32_PerfFormattedData_PerfDisk_PhysicalDisk} WHERE Name = '_Total'");

        /// <summary>
        /// The processor time of all processors together (%).
        /// </summary>
        private static IEnumerable<ScanMetric> CollectCpuMetrics(ManagementScope scope)
        {
            using (var processor = new ManagementObject(scope, new ManagementPath(cpuCounterPath.RelativePath), wmiGetOptions))
            {
                processor.Get();
                yield return new ScanMetric(PerformanceMetrics.CpuUsage, Convert.ToSingle(processor.GetPropertyValue("PercentProcessorTime")));
            }
        }

        /// <summary>
        /// Reads, writes and transfers per second of all physical disks together.
        /// </summary>
        private static IEnumerable<ScanMetric> CollectDiskIoMetrics(ManagementScope scope, PerformanceMetrics metricsToScan)
        {
            var result = new List<ScanMetric>();
            using (var searcher = new ManagementObjectSearcher(scope, physicalDiskQuery))
            using (var disks = searcher.Get())
            {
                foreach (var disk in disks)
                {
                    using (disk)
                    {
                        AddIfRequested(result, metricsToScan, PerformanceMetrics.DiskReads, disk, nameof(DiskPerformanceProperties.DiskReadsPerSec));
                        AddIfRequested(result, metricsToScan, PerformanceMetrics.DiskWrites, disk, nameof(DiskPerformanceProperties.DiskWritesPerSec));
                        AddIfRequested(result, metricsToScan, PerformanceMetrics.DiskTransfers, disk, nameof(DiskPerformanceProperties.DiskTransfersPerSec));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Size (MB) and use (%) of every local fixed volume, under the volume's drive letter (or
        /// its name when it has none).
        /// </summary>
        private static IEnumerable<ScanMetric> CollectDiskSpaceMetrics(ManagementScope scope, PerformanceMetrics metricsToScan)
        {
            var result = new List<ScanMetric>();
            using (var searcher = new ManagementObjectSearcher(scope, diskQuery))
            using (var volumes = searcher.Get())
            {
                foreach (var volume in volumes)
                {
                    using (volume)
                    {
                        var name = GetPropertyOrDefault<string>(volume, "DriveLetter") ?? GetPropertyOrDefault<string>(volume, "Name");
                        var capacity = GetPropertyOrDefault<ulong>(volume, "Capacity");
                        var free = GetPropertyOrDefault<ulong>(volume, "FreeSpace");
                        if (metricsToScan.HasFlag(PerformanceMetrics.DiskTotalSize))
                        {
                            result.Add(new ScanMetric(name, PerformanceMetrics.DiskTotalSize, capacity / (1024f * 1024f)));
                        }

                        if (metricsToScan.HasFlag(PerformanceMetrics.DiskUtilisation) && capacity > 0)
                        {
                            result.Add(new ScanMetric(name, PerformanceMetrics.DiskUtilisation, (capacity - free) * 100f / capacity));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Physical memory: total (MB), used and free (% of total, two decimals).
        /// </summary>
        private static IEnumerable<ScanMetric> CollectMemoryMetrics(ManagementScope scope, PerformanceMetrics metricsToScan)
        {
            var result = new List<ScanMetric>();
            using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery($"SELECT TotalVisibleMemorySize, FreePhysicalMemory FROM {WmiClasses.Win32_OperatingSystem}")))
            using (var systems = searcher.Get())
            {
                foreach (var operatingSystem in systems)
                {
                    using (operatingSystem)
                    {
                        var totalKb = GetPropertyOrDefault<ulong>(operatingSystem, "TotalVisibleMemorySize");
                        var freeKb = GetPropertyOrDefault<ulong>(operatingSystem, "FreePhysicalMemory");
                        var usedPercent = totalKb == 0 ? 0 : Math.Round((totalKb - freeKb) * 100d / totalKb, 2);

                        if (metricsToScan.HasFlag(PerformanceMetrics.TotalSize))
                        {
                            result.Add(new ScanMetric(PerformanceMetrics.TotalSize, totalKb / 1024));
                        }

                        if (metricsToScan.HasFlag(PerformanceMetrics.Utilisation))
                        {
                            result.Add(new ScanMetric(PerformanceMetrics.Utilisation, (float)usedPercent));
                        }

                        if (metricsToScan.HasFlag(PerformanceMetrics.Free))
                        {
                            result.Add(new ScanMetric(PerformanceMetrics.Free, (float)(100 - usedPercent)));
                        }
                    }

                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Bytes per second of every network card, and the received, sent and total bytes per
        /// second of all cards together.
        /// </summary>
        private IEnumerable<ScanMetric> CollectNetworkMetrics(ManagementScope scope, PerformanceMetrics metricsToScan)
        {
            var result = new List<ScanMetric>();
            using (var searcher = new ManagementObjectSearcher(scope, networkQuery))
            {
                result.AddRange(ProcessNetworkPerformanceStats(searcher, metricsToScan));
            }

            if ((metricsToScan & (PerformanceMetrics.NetworkRxPerSec | PerformanceMetrics.NetworkTxPerSec | PerformanceMetrics.NetworkUtilisation)) == PerformanceMetrics.None)
            {
                return result;
            }

            ulong received = 0;
            ulong sent = 0;
            using (var searcher = new ManagementObjectSearcher(scope, networkQuery))
            using (var cards = searcher.Get())
            {
                foreach (var card in cards)
                {
                    using (card)
                    {
                        received += GetPropertyOrDefault<ulong>(card, nameof(NetworkPerformanceProperties.BytesReceivedPerSec));
                        sent += GetPropertyOrDefault<ulong>(card, nameof(NetworkPerformanceProperties.BytesSentPerSec));
                    }
                }
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.NetworkUtilisation))
            {
                result.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameNic, PerformanceMetrics.NetworkUtilisation, received + sent));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.NetworkRxPerSec))
            {
                result.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameNic, PerformanceMetrics.NetworkRxPerSec, received));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.NetworkTxPerSec))
            {
                result.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameNic, PerformanceMetrics.NetworkTxPerSec, sent));
            }

            return result;
        }

        private static void AddIfRequested(List<ScanMetric> result, PerformanceMetrics metricsToScan, PerformanceMetrics metric, ManagementBaseObject source, string property)
        {
            if (metricsToScan.HasFlag(metric))
            {
                result.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameDisk, metric, GetPropertyOrDefault<ulong>(source, property)));
            }
        }
    }
}
