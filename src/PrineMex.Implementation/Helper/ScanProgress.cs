/*
 * Buffers scan-status changes in memory and writes them to the tsysCurrentScans table. NewScan,
 * UpdateScan and DeleteScan keep at most one pending entry per target in a static dictionary and
 * push the target key onto a static priority queue. ProcessScanQueue drains that queue and runs
 * one insert, update or delete per entry. When this server's ClearQueue flag is set,
 * ProcessScanQueue first interrupts scanning, empties both wait queues, re-adds running targets as
 * fresh entries and clears this server's rows in the database, and only then drains.
 */
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using PrineMex.IDL;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Queue;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.IBL;
using PrineMex.LECServiceAgent;

namespace PrineMex.Helper
{
    public class ScanProgress : IScanProgress
    {
        private readonly IDB db;
        private readonly IScanConfig scanConfig;
        private readonly IComputerWaitQueue computerWaitQueue;
        private readonly IIpWaitQueue ipWaitQueue;
        private readonly IActiveScanning activeScanning;
        private readonly IAdsiScheduleScanning adsiScheduleScanning;
        private readonly IProcessTableManager processTableManager;
        /// <summary>
        /// IP targets that a queue clear re-registers as priority IPScan entries; this class reads
        /// it without taking a lock.
        /// </summary>
        private readonly List<string> _IpProcessList = new List<string>();

        public ScanProgress(IDB db, IScanConfig scanConfig, IComputerWaitQueue computerWaitQueue, IIpWaitQueue ipWaitQueue, IActiveScanning activeScanning, IAdsiScheduleScanning adsiScheduleScanning, IProcessTableManager processTableManager)
        {
            this.db = db ?? throw new ArgumentNullException("db");
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            this.computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException("computerWaitQueue");
            this.ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException("ipWaitQueue");
            this.activeScanning = activeScanning ?? throw new ArgumentNullException("activeScanning");
            this.adsiScheduleScanning = adsiScheduleScanning ?? throw new ArgumentNullException("adsiScheduleScanning");
            this.processTableManager = processTableManager ?? throw new ArgumentNullException("processTableManager");
        }

        public List<string> IpProcessList { get { return _IpProcessList; } }



        /// <summary>
        /// These three are static, so every ScanProgress instance shares the same pending entries,
        /// key queue and lock.
        /// </summary>
        private static readonly object _SyncScanProgress = new object();
        /// <summary>
        /// One pending change per target, keyed case-insensitively; later calls modify or ignore an
        /// existing entry rather than adding a second one.
        /// </summary>
        private static readonly Dictionary<string, ScanEntry> _ScanProgress = new Dictionary<string, ScanEntry>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// A key can be queued more than once, and a dequeued key with no entry left is skipped.
        /// NewScan uses level 1 and the other paths level 0, the same levels AddComputerToQueue
        /// gives normal (1) and priority (0) assets.
        /// </summary>
        private static readonly PriorityQueue<string> ProcessScanQueueKey = new PriorityQueue<string>(1);

        /// <summary>
        /// One pending row change; state selects the insert, update or delete run for it in
        /// ProcessScanQueue.
        /// </summary>
        private sealed class ScanEntry
        {
            public bool priority;
            public string ipAddress;
            public ScanProgressType scanType;
            public State state;
            public string key;
        }

        /// <summary>
        /// An entry left in NoAction is removed when dequeued, with no database call.
        /// </summary>
        private enum State
        {
            NoAction = 0,
            Update = 1,
            Add = 2,
            Delete = 3
        }

        /// <summary>
        /// Ignored when the queue is disabled or the target already has any pending entry, even a
        /// Delete; otherwise it queues an insert.
        /// </summary>
        public void NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress)
        {
            if (! scanConfig.DisableScanQueue) {
                lock (_SyncScanProgress) {
                    if (_ScanProgress.ContainsKey(target)) {
                        return;
                    }
                    ProcessScanQueueKey.Enqueue(target, 1);
                    _ScanProgress[target] = new ScanEntry { state = State.Add, priority = priority, scanType = scanType, key = target, ipAddress = ipAddress };
                }
            }
        }

        /// <summary>
        /// If an entry exists, only its scanType changes, so a pending Add inserts with the new
        /// type and a pending Delete stays a delete. Otherwise a new Update entry is queued with no
        /// priority or IP.
        /// </summary>
        public void UpdateScan(string target, ScanProgressType scanType)
        {
            if (! scanConfig.DisableScanQueue) {
                lock (_SyncScanProgress) {
                    if (_ScanProgress.ContainsKey(target)) {
                        // The key is queued again even though it is already queued; the second
                        // dequeue finds the entry gone and skips it.
                        ProcessScanQueueKey.Enqueue(target, 0);
                        _ScanProgress[target].scanType = scanType;
                        return;
                    }

                    ProcessScanQueueKey.Enqueue(target, 0);
                    _ScanProgress[target] = new ScanEntry { state = State.Update, scanType = scanType, key = target };
                }
            }
        }

        /// <summary>
        /// An existing entry is switched to Delete, so a pending Add or Update becomes a delete of
        /// the row.
        /// </summary>
        public void DeleteScan(string target)
        {
            if (! scanConfig.DisableScanQueue) {
                lock (_SyncScanProgress) {
                    if (_ScanProgress.ContainsKey(target)) {
                        ProcessScanQueueKey.Enqueue(target, 0);
                        _ScanProgress[target].state = State.Delete;
                        return;
                    }
                    ProcessScanQueueKey.Enqueue(target, 0);
                    _ScanProgress[target] = new ScanEntry { state = State.Delete, key = target };
                }
            }
        }

        public void ProcessScanQueue(out bool interrupted)
        {
            interrupted = false;
            try {
                // A disabled queue or a missing license each sleeps 5 s and returns, leaving
                // pending entries untouched.
                if (scanConfig.DisableScanQueue) {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromSeconds(5).TotalMilliseconds);
                    return;
                }
                if (!scanConfig.LicenseCache.HasLicense) {
                    Logging.LogOnce(LogSection.Scanning, LogLevel.Debug, "Scan queue: no license, the queue is not processed");
                    System.Threading.Thread.Sleep((int)TimeSpan.FromSeconds(5).TotalMilliseconds);
                    return;
                }
                if (scanConfig.TsysAsServersCache.ThisServer.ClearQueue) {
                    try {
                        // Tells the caller that a reset happened, even if a later step throws.
                        interrupted = true;
                        // The finally block resumes all four scanners even when clearing or the
                        // database step fails.
                        AssetRescanner.InterruptRescans();
                        IpScanMaster.InterruptScans(scanConfig, db);
                        activeScanning.Interrupt();
                        adsiScheduleScanning.Interrupt();
                        lock (computerWaitQueue.LockObject) {
                            computerWaitQueue.Clear();
                        }
                        lock (ipWaitQueue.LockObject) {
                            ipWaitQueue.Clear();
                        }
                        lock (_SyncScanProgress) {
                            ProcessScanQueueKey.Clear();
                            _ScanProgress.Clear();
                            // Targets still in the process table, and IPs in IpProcessList, become
                            // priority Add entries. The drain loop below re-inserts their rows
                            // after this server's rows have been removed at the database.
                            foreach (var el in processTableManager.ProcessTable) {
                                ProcessScanQueueKey.Enqueue(el.Key, 0);
                                _ScanProgress[el.Key] = new ScanEntry { key = el.Key, scanType = ScanProgressType.ScansRunning, state = State.Add, priority = true, ipAddress = el.Value };
                            }
                            foreach (var el in IpProcessList) {
                                ProcessScanQueueKey.Enqueue(el, 0);
                                _ScanProgress[el] = new ScanEntry { key = el, scanType = ScanProgressType.IPScan, state = State.Add, priority = true, ipAddress = el };
                            }
                        }
                        using (IDbConnection scanQueueSqlCon = db.NewDbConnection(180, "ProcessScanQueue", "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\Helper\\ScanProgress.cs")) {
                            DB.Instance.OpenConn(scanQueueSqlCon);
                            // Removes this server's queued rows through the repository, then calls
                            // UpdateAsServersUpdateDate on the same connection.
                            scanConfig.SqlRepository.ClearQueueForServer(DB.Instance, scanQueueSqlCon, ServiceStarter.ScanConfig.ThisServer);
                            scanConfig.SqlRepository.UpdateAsServersUpdateDate(DB.Instance, scanQueueSqlCon);
                        }
                    }
                    finally {
                        AssetRescanner.ResumeRescans();
                        IpScanMaster.ResetInterrupt();
                        activeScanning.Continue();
                        adsiScheduleScanning.Continue();
                    }
                }
                // When nothing is pending, the method sleeps 1 s and returns without opening a
                // connection.
                if (ProcessScanQueueKey.Count <= 0) {
                    System.Threading.Thread.Sleep((int)TimeSpan.FromSeconds(1).TotalMilliseconds);
                    return;
                }
                using (IDbConnection scanQueueSqlCon = db.NewDbConnection(203, "ProcessScanQueue", "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\Helper\\ScanProgress.cs")) {
                    db.OpenConn(scanQueueSqlCon);
                    // Each pass takes the lock for a single entry and then sleeps 10 ms, so
                    // producers can add work between writes. The loop ends when the queue empties
                    // or ClearQueue is seen.
                    while (true) {
                        lock (_SyncScanProgress) {
                            if (ProcessScanQueueKey.Count <= 0) {
                                _ScanProgress.Clear();
                                break;
                            }
                            var targetKey = ProcessScanQueueKey.Dequeue();
                            // This is a repeated key whose entry was already written or cleared.
                            if (!_ScanProgress.ContainsKey(targetKey)) {
                                continue;
                            }
                            var progress = _ScanProgress[targetKey];
                            // The entry is removed before its query runs, so a failing query loses
                            // it; the exception leaves the loop through the outer catch, which
                            // logs it. The query runs while the lock is held, so NewScan,
                            // UpdateScan and DeleteScan wait for it.
                            _ScanProgress.Remove(targetKey);
                            switch (progress.state) {
                                case State.Delete:
                                    db.ExecuteNonQuery(scanQueueSqlCon, "delete from tsysCurrentScans where target=@target and scanserver=@scanserver", 
                                        db.NewDBParameter("@target", progress.key),
                                        db.NewDBParameter("@scanserver", scanConfig.ThisServer));
                                    break;
                                case State.Add:
                                    // A null IP is stored as an empty string, and the scan type as
                                    // its integer value.
                                    db.ExecuteNonQuery(scanQueueSqlCon, "insert into tsysCurrentScans (target,scanserver,priority,scantype,IPAddress) values (@target,@scanserver,@priority,@scantype,@ipaddress)",
                                        db.NewDBParameter("@target", progress.key),
                                        db.NewDBParameter("@scanserver", scanConfig.ThisServer),
                                        db.NewDBParameter("@priority", progress.priority),
                                          db.NewDBParameter("@scantype", (int)progress.scanType),
                                          db.NewDBParameter("@ipaddress", progress.ipAddress ?? string.Empty));
                                    break;
                                case State.Update:
                                    db.ExecuteNonQuery(scanQueueSqlCon, "update tsysCurrentScans set scantype=@scantype where target=@target and scanserver=@scanserver",
                                      db.NewDBParameter("@target", progress.key),
                                      db.NewDBParameter("@scanserver", scanConfig.ThisServer),
                                        db.NewDBParameter("@scantype", (int)progress.scanType));
                                    break;
                            }
                        }
                        System.Threading.Thread.Sleep(10);
                        // A clear requested mid-drain stops the loop and leaves remaining entries;
                        // the next call runs the reset first.
                        if (scanConfig.TsysAsServersCache.ThisServer.ClearQueue) {
                            break;
                        }
                    }
                }
            }
            catch (Exception e) {
                Logging.Info(e, "Error during process scan queue");
            }
        }
    }
}
