/*
 * Forwards the four IScanProgress members unchanged to a wrapped instance, and adds
 * AddComputerToQueue. That method puts an asset on the computer wait queue and, for
 * non-Wake-on-LAN assets, also records an InQueue scan status through NewScan.
 */
using PrineMex.Domain;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Logging;
using PrineMex.BaseClasses;
using PrineMex.Queue;
using System;
using System.Collections.Generic;
using PrineMex.IBL;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.Helper
{
    using PrineMex = global::PrineMex;
    /// <summary>
    /// Methods and data related to knowing what is scanned and what's waiting to be scanned
    /// This is the manager class for scanStatus.
    /// </summary>
    public class ScanProgressManager: IScanProgressManager, IScanProgress
    {
        private readonly IScanProgress    scanProgress;
        private readonly IComputerWaitQueue computerWaitQueue;
        private readonly IProcessTableManager processTableManager;
        public ScanProgressManager(IScanProgress scanProgress, IComputerWaitQueue computerWaitQueue, IProcessTableManager processTableManager)
        {
            this.scanProgress = scanProgress ?? throw new ArgumentNullException("scanProgress");
            this.computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException("computerWaitQueue");
            this.processTableManager = processTableManager ?? throw new ArgumentNullException("processTableManager");
        }

        public List<string> IpProcessList { get { return scanProgress.IpProcessList; } }

        public void NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress)
        {
            scanProgress.NewScan(target, priority, scanType, ipAddress);
        }

        public void UpdateScan(string target, ScanProgressType scanType)
        {
            scanProgress.UpdateScan(target, scanType);
        }

        public void DeleteScan(string target)
        {
            scanProgress.DeleteScan(target);
        }

        public void ProcessScanQueue(out bool interrupted)
        {
            scanProgress.ProcessScanQueue(out interrupted);
        }

        public void AddComputerToQueue(Asset myAsset, bool priority)
        {
            // The duplicate check and the enqueue run under the wait queue's LockObject, and the
            // process-table lock is taken nested inside it.
            lock (computerWaitQueue.LockObject) {
                // Wake-on-LAN assets are checked only against other Wol entries with the same
                // AssetUnique (case-insensitive). They get no scan-status entry and ignore the
                // process table.
                if (myAsset.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.Wol) {
                    if (!computerWaitQueue.AlreadyInQueue(a => a.ScanMethod == PrineMex.Utilities.BaseClasses.ScanMethod.Wol && myAsset.AssetUnique.Equals(a.AssetUnique, StringComparison.InvariantCultureIgnoreCase))) {
                        // Priority assets are queued at level 0, others at level 1.
                        computerWaitQueue.Enqueue(myAsset, priority ? 0 : 1);
                    }
                }
                else {
                    // For other assets, a queued non-Wol entry for the same AssetUnique means
                    // nothing is done.
                    if (computerWaitQueue.AlreadyInQueue(a => a.ScanMethod != PrineMex.Utilities.BaseClasses.ScanMethod.Wol && myAsset.AssetUnique.Equals(a.AssetUnique, StringComparison.InvariantCultureIgnoreCase))) {
                        return;
                    }
                    // inProcessTable ends up true only when the lowercased AssetUnique is absent
                    // from the process table. Only then is the asset recorded and queued, so an
                    // asset already in the process table is not queued again.
                    bool inProcessTable = false;
                    lock (processTableManager.LockProcessTable) {
                        if (!processTableManager.ProcessTable.ContainsKey(myAsset.AssetUnique.ToLower())) {
                            inProcessTable = true;
                        }
                    }
                    if (inProcessTable) {
                        // The status is recorded before the enqueue; NewScan ignores it if the
                        // asset already has a pending entry.
                        NewScan(myAsset.AssetUnique, priority, ScanProgressType.InQueue, myAsset.IpAddress);
                        computerWaitQueue.Enqueue(myAsset, priority ? 0 : 1);
                    }
                }
            }
        }
    }
}
