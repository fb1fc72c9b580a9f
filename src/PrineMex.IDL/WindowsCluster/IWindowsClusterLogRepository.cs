/*
 * Declares data access for WindowsClusterLog entities. It gives the last scan date for a cluster
 * and scanned-node pair and the last log for an event message id. Logs can be listed for a node as
 * scanned, destination or source, and two logs compared for existence. Removals and cleanups go by
 * cluster id, Hyper-V guest id or a list of node ids. Every member takes the caller's database
 * context.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.WindowsCluster
{
    public interface IWindowsClusterLogRepository : IRepositoryBase<WindowsClusterLog>, ILsGenericRepository<WindowsClusterLog>
    {
        /// <summary>
        /// Returns a nullable DateTime, so callers handle the case where no date comes back.
        /// </summary>
        DateTime? GetLastScanDateByWindowsClusterIdAndNodeScannedId(int windowsClusterId, int windowsClusterNodeScannedId, EntityFramework.Toolkit.IDbContext context);
        WindowsClusterLog GetLastWindowsClusterLogByEventMessageId(int eventMessageid, EntityFramework.Toolkit.IDbContext context);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(int windowsClusterNodeId, EntityFramework.Toolkit.IDbContext context);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(int windowsClusterNodeId, EntityFramework.Toolkit.IDbContext context);
        List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(int windowsClusterNodeId, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Takes two logs, one of them to compare against, and returns a bool.
        /// </summary>
        bool WindowsClusterLogExists(WindowsClusterLog windowsClusterLog, WindowsClusterLog windowsClusterLogToCompare, EntityFramework.Toolkit.IDbContext context);
        void RemoveByWindowsClusterId(int windowsClusterId, EntityFramework.Toolkit.IDbContext context);
        void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Takes a list of node ids, unlike the other removals that work from a single id.
        /// </summary>
        void RemoveAndCleanupWindowsClusterLogs(List<int> windowsClusterNodeIds, EntityFramework.Toolkit.IDbContext context);
    }
}
