/*
 * Contract for scanning Windows cluster logs of a cluster node with credentials and for saving a
 * result against a cluster asset id. It reads a node's logs through three lookups. It also removes
 * or cleans up logs by age, cluster id, Hyper-V guest id or node ids, and most removals take the
 * caller's context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.WindowsCluster;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL.WindowsCluster
{
    public interface IWindowsClusterLogManager
    {
        void ScanWindowsClusterLogs( List< SystemCredential > credentials, WindowsClusterNode windowsClusterNode, DateTime startCurrentWindowsClusterLogsScan, EntityFramework.Toolkit.IDbContext dbContext );
        /// <summary>
        /// The context comes before the scan start time here, the reverse of the Hyper-V log save,
        /// so positional callers must keep this order.
        /// </summary>
        void SaveWindowsClusterLogsOfAsset( WindowsClusterLogScanResult windowsClusterLog, int windowsClusterAssetId, IDbContext dbContext , DateTime startCurrentWindowsClusterLogsScan);

        /// <summary>
        /// Three lookups that each take a node id and differ only in name: scanned, destination and
        /// source.
        /// </summary>
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(int windowsClusterNodeId, IDbContext dbContext);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(int windowsClusterNodeId, IDbContext dbContext);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(int windowsClusterNodeId, IDbContext dbContext);

        void RemoveAllAndSave(IDbContext context);
        void RemoveOlderThanAndSave(int numberOfDays, IDbContext context);
        void RemoveByWindowsClusterId(int windowsClusterId, IDbContext context);
       
        void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, IDbContext context);
        void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(List< int > windowsClusterNodeIds, IDbContext context);
    }
}
