/*
 * Collects CPU, disk, memory and network figures from a device, either over WMI against a local or
 * remote ROOT\CIMV2 scope or over SSH by running a configured script. The string-target Scan
 * builds a scope and hands it to the ManagementScope Scan, which calls one collector per requested
 * metric group and appends their metrics in a fixed order. The SSH Scan instead parses one
 * comma-separated output into values keyed by column position and derives disk and memory totals
 * from them. Static queries, paths and the SSH command are built once and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using log4net;
using Ralvorix.PowerShell;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.DataSource;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.PowerShell;

namespace PrineMex.SA
{
    /// <summary>
    ///     Hybrid-class that has the responsibility to query remote devices to fetch various metrics such as disk usage, network usage
    ///     RAM, ...
    /// </summary>
    public partial class PerformanceCountersAgent : IPerformanceCountersAgent
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PerformanceCountersAgent));
        private static readonly Regex numericRowRegex = new Regex(@"^(\d+,)+\d+$", RegexOptions.Compiled);
        private static readonly Regex instanceNameRegex = new Regex(@"\w+ \w+$", RegexOptions.Compiled);
        private static readonly ManagementScope localScope = new ManagementScope(@"\\.\ROOT\CIMV2");
        private static readonly ObjectGetOptions wmiGetOptions = new ObjectGetOptions();
        /// <summary>
        /// Points at the single '_Total' processor instance, so one aggregate CPU reading is read
        /// rather than one reading per core.
        /// </summary>
        private static readonly ManagementPath cpuCounterPath = new ManagementPath($@"\\.\{WmiClasses.Win32_PerfFormattedData_PerfOS_Processor}.Name='_Total'");
        private static readonly ManagementPath systemCounterPath = new ManagementPath($@"\\.\{WmiClasses.Win32_OperatingSystem}");
        private static readonly ObjectQuery cpuQuery = new ObjectQuery($@"SELECT * FROM {WmiClasses.Win32_Processor}");
        private static readonly ObjectQuery memoryQuery = new ObjectQuery($@"SELECT * FROM {WmiClasses.Win32_PerfFormattedData_PerfOS_Memory}");
        private static readonly ObjectQuery diskQuery = new ObjectQuery($@"SELECT * FROM {WmiClasses.Win32_Volume} WHERE DriveType = 3 and Label != '_EXCLUDED_'");
        /// <summary>
        /// Excluding the '_Total' instance leaves only individual interfaces in the result.
        /// </summary>
        private static readonly ObjectQuery networkQuery = new ObjectQuery($@"SELECT * FROM {WmiClasses.Win32_PerfFormattedData_Tcpip_NetworkInterface} WHERE Name <> '_Total'");
        /// <summary>
        /// Removing the newline string turns the configured multi-line script into a single line
        /// that can be sent as one SSH command.
        /// </summary>
        private static readonly string sshCommand = ConfigLoader.GetSshPerformanceCountersScript().Replace(Constants.NewLineString, string.Empty);
        /// <summary>
        /// Evaluated once when the type initializes, so each scan checks a cached flag rather than
        /// querying the logging configuration.
        /// </summary>
        private static readonly bool isDebugLogging = Logging.ShouldBeLogged(LogSection.PerformanceCountersScanning, LogLevel.Debug);

        /// <summary>
        ///     Initializes a new instance of the <see cref="PerformanceCountersAgent" /> class.
        /// </summary>
        public PerformanceCountersAgent()
        {
        }

        /// <inheritdoc/>
        public PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
        {
            // A null target makes the string overload use the shared local scope with no
            // credentials.
            return this.Scan((string)null, null, null, metricsToScan);
        }
        
        /// <inheritdoc/>
        public PerformanceCountersScan Scan(string target, string username, string password, PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
        {
            // Returns before logging or connecting, so an empty request never touches the device.
            if (metricsToScan == PerformanceMetrics.None)
            {
                return new PerformanceCountersScan();
            }

            if (isDebugLogging)
            {
                logger.DebugFormat("Starting to scan performance counters for {0}", string.IsNullOrWhiteSpace(target) ? "local device" : target);
            }

            // An empty or whitespace target counts as local. Any other target, for example
            // "srv01", gets a new scope at \\srv01\ROOT\CIMV2 that carries the given credentials.
            var scope = !string.IsNullOrWhiteSpace(target)
                ? new ManagementScope(@"\\" + target + @"\ROOT\CIMV2")
                {
                    Options = new ConnectionOptions
                    {
                        Username = username,
                        Password = password,
                    },
                }
                : localScope;

            return this.Scan(scope, metricsToScan);
        }

        /// <inheritdoc/>
        public PerformanceCountersScan Scan(ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
        {
            // Each group runs only if at least one of its flags is set. The collector also
            // receives the full mask, so it can keep only the requested metrics within its group.
            var answer = new PerformanceCountersScan();

            if (metricsToScan.HasFlag(PerformanceMetrics.CpuUsage))
            {
                answer.Metrics.AddRange(CollectCpuMetrics(managementScope));
            }

            if ((metricsToScan & (PerformanceMetrics.DiskTransfers | PerformanceMetrics.DiskWrites | PerformanceMetrics.DiskReads)) != PerformanceMetrics.None)
            {
                answer.Metrics.AddRange(CollectDiskIoMetrics(managementScope, metricsToScan));
            }

            if ((metricsToScan & PerformanceMetrics.AllDiskMetrics) != PerformanceMetrics.None)
            {
                answer.Metrics.AddRange(CollectDiskSpaceMetrics(managementScope, metricsToScan));
            }

            if ((metricsToScan & PerformanceMetrics.AllMemoryMetrics) != PerformanceMetrics.None)
            {
                answer.Metrics.AddRange(CollectMemoryMetrics(managementScope, metricsToScan));
            }

            if ((metricsToScan & PerformanceMetrics.AllTrafficMetrics) != PerformanceMetrics.None)
            {
                answer.Metrics.AddRange(CollectNetworkMetrics(managementScope, metricsToScan));
            }

            return answer;
        }

        /// <inheritdoc />
        public PerformanceCountersScan Scan(DataSource sshDataSource, PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
        {
            var answer = new PerformanceCountersScan();

            // Values not present in the output are simply absent from the dictionary. If nothing
            // parses, the scan comes back with no metrics.
            var processedValues = ParseCounterOutput(sshDataSource.RunCommand(sshCommand, false), sshDataSource.ServerName);
            if (processedValues.Count == 0)
            {
                return answer;
            }

            // Each metric is added only when it was requested and its column parsed. A missing
            // column drops that metric silently.
            if (metricsToScan.HasFlag(PerformanceMetrics.CpuUsage) && processedValues.TryGetValue(SshPerformanceCounters.CpuUsage, out var cpuUsageValue))
            {
                answer.Metrics.Add(new ScanMetric(PerformanceMetrics.CpuUsage, cpuUsageValue));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.DiskReads) && processedValues.TryGetValue(SshPerformanceCounters.DiskReadTransfers, out var diskReadValue))
            {
                answer.Metrics.Add(new ScanMetric(PerformanceMetrics.DiskReads, diskReadValue));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.DiskTransfers) && processedValues.TryGetValue(SshPerformanceCounters.DiskTotalTransfers, out var diskTransfersValue))
            {
                answer.Metrics.Add(new ScanMetric(PerformanceMetrics.DiskTransfers, diskTransfersValue));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.DiskWrites) && processedValues.TryGetValue(SshPerformanceCounters.DiskWriteTransfers, out var diskWriteValue))
            {
                answer.Metrics.Add(new ScanMetric(PerformanceMetrics.DiskWrites, diskWriteValue));
            }

            // Any disk flag adds both the total size and the utilisation, unlike the memory block,
            // which checks each flag separately.
            if ((metricsToScan & PerformanceMetrics.AllDiskMetrics) != PerformanceMetrics.None
                && processedValues.TryGetValue(SshPerformanceCounters.DiskSpaceUsed, out var diskSpaceUsed)
                && processedValues.TryGetValue(SshPerformanceCounters.DiskFreePercent, out var diskFreePercent))
            {
                // Total size is derived as used / (100 - free%) * 100, then divided by 1024*1024.
                // Example: used 52428800 with free 75 gives 52428800 / 25 * 100 = 209715200, which
                // becomes 200.
                var totalDiskSpace = (diskSpaceUsed / (100 - diskFreePercent)) * 100 / (1024f * 1024f);

                answer.Metrics.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameDisk, PerformanceMetrics.DiskTotalSize, (ulong)totalDiskSpace));
                var calculatedDiskUsed = (ulong)(diskSpaceUsed / (1024f * 1024f));
                // Uses the truncated used figure. With the example above, 50 * 100 / 200 gives 25
                // percent.
                answer.Metrics.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameDisk, PerformanceMetrics.DiskUtilisation, (calculatedDiskUsed * 100) / totalDiskSpace));
            }

            if ((metricsToScan & PerformanceMetrics.AllMemoryMetrics) != PerformanceMetrics.None
                && processedValues.TryGetValue(SshPerformanceCounters.MemoryUsedInBytes, out var memoryUsedInBytes)
                && processedValues.TryGetValue(SshPerformanceCounters.MemoryAvailableInBytes, out var memoryAvailableInBytes))
            {
                // The sum is truncated to ulong and then integer-divided. Example: used 3221225472
                // plus available 1073741824 gives 4294967296, which becomes 4096.
                var totalMemory = (ulong)(memoryAvailableInBytes + memoryUsedInBytes) / 1024 / 1024;
                // With the example above, 3072 * 100 / 4096 gives 75.00, so Free becomes 25. A
                // zero total gives 0 percent used and 100 free.
                var memoryPercentUsed = totalMemory == 0 ? 0 : Math.Round((memoryUsedInBytes / (1024 * 1024)) * 100d / totalMemory, 2);

                if (metricsToScan.HasFlag(PerformanceMetrics.TotalSize))
                {
                    answer.Metrics.Add(new ScanMetric(PerformanceMetrics.TotalSize, totalMemory));
                }

                if (metricsToScan.HasFlag(PerformanceMetrics.Utilisation))
                {
                    answer.Metrics.Add(new ScanMetric(PerformanceMetrics.Utilisation, (float)memoryPercentUsed));
                }

                if (metricsToScan.HasFlag(PerformanceMetrics.Free))
                {
                    answer.Metrics.Add(new ScanMetric(PerformanceMetrics.Free, (float)(100 - memoryPercentUsed)));
                }
            }

            // Network figures are passed through exactly as parsed, with no unit conversion.
            if (metricsToScan.HasFlag(PerformanceMetrics.NetworkUtilisation) && processedValues.TryGetValue(SshPerformanceCounters.TotalNetworkIo, out var totalNetworkIo))
            {
                answer.Metrics.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameNic, PerformanceMetrics.NetworkUtilisation, totalNetworkIo));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.NetworkRxPerSec) && processedValues.TryGetValue(SshPerformanceCounters.ReceivedNetworkIo, out var receivedNetworkIo))
            {
                answer.Metrics.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameNic, PerformanceMetrics.NetworkRxPerSec, receivedNetworkIo));
            }

            if (metricsToScan.HasFlag(PerformanceMetrics.NetworkTxPerSec) && processedValues.TryGetValue(SshPerformanceCounters.SentNetworkIo, out var sentNetworkIo))
            {
                answer.Metrics.Add(new ScanMetric(Constants.RsPerfScripts.MetricNameNic, PerformanceMetrics.NetworkTxPerSec, sentNetworkIo));
            }

            return answer;
        }

        /// <summary>
        /// Attempts to get a property from a ManagementBaseObject. 
        /// Handles WMI NULL values close to their origin.
        /// </summary>
        /// <typeparam name="T">The type to cast the property to.</typeparam>
        /// <param name="baseObject">The <see cref="ManagementBaseObject"/> to get the property from.</param>
        /// <param name="propertyName">The name of the property to get from <paramref name="baseObject"/>.</param>
        /// <returns>The <typeparamref name="T"/> typed result, or default(<typeparamref name="T"/>) if unsuccessful.</returns>
        private static T GetPropertyOrDefault<T>(ManagementBaseObject baseObject, string propertyName)
        {
            // Any failure yields default(T), whether the property is missing, the value is null,
            // or the cast fails. The cast unboxes, so T must match the boxed WMI type exactly; a
            // boxed uint read as ulong returns 0.
            try
            {
                object result = baseObject.GetPropertyValue(propertyName);
                return result != null ? (T)result : default(T);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Normalizes the name of a performance counter instance.
        /// </summary>
        /// <param name="instanceName">The instance name as reported by WMI.</param>
        /// <returns>The normalized instance name.</returns>
        private static string NormalizeInstanceName(string instanceName)
        {
            // The aggregate "_Total" instance is reported under the generic disk metric name.
            if (instanceName == "_Total")
            {
                return Constants.RsPerfScripts.MetricNameDisk;
            }

            // The pattern is not anchored at the start, so names with three or more words also
            // match. Example: "Intel Ethernet Adapter" becomes "Ethernet Adapter", while "C:" does
            // not match and is returned unchanged.
            if (instanceNameRegex.IsMatch(instanceName))
            {
                var separatorIndex = instanceName.IndexOf(' ');
                // Keeps everything after the first space. For a two-word name, that is the second
                // word.
                return instanceName.Substring(separatorIndex + 1);
            }

            return instanceName;
        }

        /// <summary>
        /// Maps each numeric column to the enum member whose value equals the column index.
        /// Example: the row "12,2048,4096" gives CpuUsage=12, MemoryUsedInBytes=2048 and
        /// MemoryAvailableInBytes=4096.
        /// </summary>
        private static Dictionary<SshPerformanceCounters, float> ParseCounterOutput(string output, string serverName)
        {
            var indexesToUse = new Dictionary<SshPerformanceCounters, float>();

            var counterOccurrences = new List<string>();
            // Splitting on '\n' with empty entries removed means blank lines never reach the
            // pattern check.
            var rows = output.Split(new [] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var row in rows)
            {
                // A row counts as numeric only if it is at least two comma-separated runs of
                // digits. Every other row is treated as an instance line and recorded once.
                if (!numericRowRegex.Match(row).Success)
                {
                    if (!counterOccurrences.Contains(row))
                    {
                        counterOccurrences.Add(row);
                    }

                    continue;
                }

                var columns = row.Split(',');
                for (int column = 0; column < columns.Length; column++)
                {
                    if (string.IsNullOrWhiteSpace(columns[column]))
                    {
                        continue;
                    }

                    // Columns past the last enum member fail the IsDefined check and are ignored.
                    SshPerformanceCounters perfCounterName = (SshPerformanceCounters)column;
                    if (!Enum.IsDefined(typeof(SshPerformanceCounters), perfCounterName))
                    {
                        continue;
                    }

                    // AllowDecimalPoint without a sign style means a value such as "-1" fails to
                    // parse and is skipped. The invariant culture keeps '.' as the decimal
                    // separator whatever the host locale.
                    if (!float.TryParse(columns[column], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out var columnValue))
                    {
                        continue;
                    }

                    indexesToUse.Add(perfCounterName, columnValue);
                }
            }

            // Each distinct non-numeric row is written once at debug level, tagged with the server
            // name.
            foreach (var counter in counterOccurrences)
            {
                Logging.LogSection(LogSection.PerformanceCountersScanning, LogLevel.Debug, $"Multiple occurrences of instance {counter} on SSH target {serverName}");
            }

            return indexesToUse;
        }

        /// <summary>
        /// The indexes of the values in the output of the SSH performance counters command.
        /// </summary>
        public enum SshPerformanceCounters
        {
            /// <summary>
            /// These values are the column positions in the script output. Renumbering or
            /// reordering them changes which column feeds which metric.
            /// </summary>
            CpuUsage = 0,
            MemoryUsedInBytes = 1,
            MemoryAvailableInBytes = 2,
            DiskTotalTransfers = 3,
            DiskWriteTransfers = 4,
            DiskReadTransfers = 5,
            TotalNetworkIo = 6,
            SentNetworkIo = 7,
            ReceivedNetworkIo = 8,
            DiskSpaceUsed = 9,
            DiskFreePercent = 10,
        }
    }
}
