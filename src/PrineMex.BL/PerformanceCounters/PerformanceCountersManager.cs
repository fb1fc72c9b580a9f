/*
 * Forwards scans of the local machine, a remote target, a WMI scope or an SSH data source to a
 * performance counters agent, and saves finished scans. Before a scan is saved, each metric
 * without an identifier id gets one from GetIdentifierId. GetIdentifierId keeps a case-insensitive
 * name-to-id cache shared by all calls on this instance, guarded by a lock, and creates missing
 * identifier rows when needed. The scan itself is written only if its asset exists. Both Save and
 * GetIdentifierId open contexts on the connection the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.IDL;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.Utilities.DataSource;
using System.Management;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.PerformanceCounters
{
    public class PerformanceCountersManager: IPerformanceCountersManager
    {
        private readonly IPerformanceCountersAgent _performanceCountersAgent;
        private readonly IPerformanceCountersScanRepository _performanceCountersScanRepository;
        private readonly IPerformanceCountersScanMetricIdentifierRepository _performanceCountersScanMetricIdentifierRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Serializes all cache reads and writes. Without it, two concurrent saves on this instance
        /// could both miss the cache for the same name and both add it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Name-to-id cache that ignores case, so "Cpu" and "CPU" share one entry. It lives as long
        /// as this instance.
        /// </summary>
        private IDictionary<string, int> _identifierIds = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

        public PerformanceCountersManager(IPerformanceCountersAgent performanceCountersAgent,
            IPerformanceCountersScanRepository performanceCountersScanRepository,
            IPerformanceCountersScanMetricIdentifierRepository performanceCountersScanMetricIdentifierRepository,
            IAssetRepository assetRepository,
            IDbContextFactory dbContextFactory)
        {
            _performanceCountersAgent = performanceCountersAgent ?? throw new ArgumentNullException(nameof(performanceCountersAgent));
            _performanceCountersScanRepository = performanceCountersScanRepository ?? throw new ArgumentNullException(nameof(performanceCountersScanRepository));
            _performanceCountersScanMetricIdentifierRepository = performanceCountersScanMetricIdentifierRepository ?? throw new ArgumentNullException(nameof(performanceCountersScanMetricIdentifierRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <summary>
        /// Delegates straight to the agent. Every metric is scanned unless a narrower set is given.
        /// </summary>
        public PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.ScanLocalPc(metricsToScan);
        }

        public PerformanceCountersScan Scan(string target, string username, string password, PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.Scan(target, username, password, metricsToScan);
        }

        public PerformanceCountersScan Scan(ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.Scan(managementScope, metricsToScan);
        }

        public PerformanceCountersScan Scan(DataSource sshDataSource, PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.Scan(sshDataSource, metricsToScan);
        }

        public void Save(PerformanceCountersScan performanceCountersScan, IDbConnection connection)
        {
            // Metrics that already carry an IdentifierId are left alone. The rest are grouped by
            // name, ignoring case, so metrics named "Disk", "disk" and "DISK" cause one lookup and
            // share the resulting id.
            foreach (var metricGroup in performanceCountersScan.Metrics.Where(m => !m.IdentifierId.HasValue).GroupBy(m => m.InternalIdentifierName, StringComparer.InvariantCultureIgnoreCase))
            {
                var metricIdentifierId = GetIdentifierId(metricGroup.Key, connection);
                foreach (var metric in metricGroup)
                {
                    metric.IdentifierId = metricIdentifierId;
                }
            }

            // Ids are assigned before this context opens. Identifier rows created in
            // GetIdentifierId are saved through their own contexts, so they remain even if the
            // asset check below stops the save.
            using (var context = _dbContextFactory.Create(connection, 67, nameof(performanceCountersScan), Constants.ConnStr))
            {
                // A missing asset is only logged at Debug. The method then returns without saving
                // the scan and without throwing.
                if (!_assetRepository.Any(s => s.Id == performanceCountersScan.AssetId, context))
                {
                    Logging.LogSection(LogSection.PerformanceCounters,
                        LogLevel.Debug,
                        $"Wasn't able to find asset on database with AssetId={performanceCountersScan.AssetId}");
                    return;
                }

                // The scan is added and saved, and the following SaveChanges commits whatever else
                // this context is tracking.
                _performanceCountersScanRepository.AddAndSave(performanceCountersScan, context);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the id for a name from the cache when present, otherwise from the database,
        /// otherwise by inserting a new row. The whole lookup runs under the lock.
        /// </summary>
        private int GetIdentifierId(string identifier, IDbConnection connection)
        {
            lock (_lock)
            {
                // The cache is rebuilt from every stored identifier only when it is null.
                // ToDictionary throws if two stored names differ only in case, because the
                // comparer treats them as the same key.
                if (_identifierIds == null)
                {
                    _identifierIds = _performanceCountersScanMetricIdentifierRepository.GetAll().ToDictionary(p => p.Name, p => p.Id, StringComparer.InvariantCultureIgnoreCase);
                    Logging.LogSection(LogSection.PerformanceCounters, LogLevel.Trace, $"Fetched {_identifierIds.Count} identifiers from the database");
                }

                // A cache hit returns at once without opening a context.
                if (_identifierIds.TryGetValue(identifier, out var id))
                {
                    Logging.LogSection(LogSection.PerformanceCounters, LogLevel.Trace, $"Identifier with Id {id} was found in the identifierList for identifier {identifier}");
                    return id;
                }

                using (var scanMetricIdentifierContext = _dbContextFactory.Create(connection, 101, nameof(GetIdentifierId),
                           Constants.ConnStr))
                {
                    var scanMetricIdentifier =
                        _performanceCountersScanMetricIdentifierRepository.FirstOrDefault(
                            i => i.Name == identifier, scanMetricIdentifierContext);
                    // When no row has this name, a new one is added and saved, and saving gives it
                    // its Id.
                    if (scanMetricIdentifier == null)
                    {
                        scanMetricIdentifier = new ScanMetricIdentifier { Name = identifier };
                        _performanceCountersScanMetricIdentifierRepository.AddAndSave(scanMetricIdentifier,
                            scanMetricIdentifierContext);
                        Logging.LogSection(LogSection.PerformanceCounters, LogLevel.Trace,
                            $"Identifier with Id {scanMetricIdentifier.Id} was added to the database with name: {scanMetricIdentifier.Name}");
                    }
                    else
                    {
                        Logging.LogSection(LogSection.PerformanceCounters, LogLevel.Trace,
                            $"Identifier with Id {scanMetricIdentifier.Id} was fetched from the database with name: {scanMetricIdentifier.Name}");
                    }

                    // The earlier cache miss under the same lock means the name is not in the
                    // dictionary yet, so Add does not hit a duplicate key. Later calls for this
                    // name are answered from memory.
                    _identifierIds.Add(identifier, scanMetricIdentifier.Id);
                    scanMetricIdentifierContext.SaveChanges();
                    // Returns the id of the row that was found or the one just created.
                    return scanMetricIdentifier.Id;
                }
            }
        }
    }
}
