using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.WindowsCluster;

namespace PrineMex.DL.Repositories.WindowsCluster
{
    /// <summary>
    /// The Hyper-V events read from Windows clusters, kept as the Hyper-V host logs are (see
    /// HyperVLogRepository).
    /// </summary>
    public class WindowsClusterLogRepository : RepositoryBase<WindowsClusterLog>, IWindowsClusterLogRepository
    {
        public WindowsClusterLogRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// When a log of the cluster read from the node was last stored; null when there is none.
        /// </summary>
        public DateTime? GetLastScanDateByWindowsClusterIdAndNodeScannedId(int windowsClusterId, int windowsClusterNodeScannedId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(cm.Context)
                    .Where(x => x.WindowsClusterId == windowsClusterId && x.WindowsClusterNodeScannedId == windowsClusterNodeScannedId)
                    .Select(x => (DateTime?)x.LastChanged)
                    .Max();
            }
        }

        public WindowsClusterLog GetLastWindowsClusterLogByEventMessageId(int eventMessageid, IDbContext context)
        {
            return FirstOrDefault(x => x.EventMessageId == eventMessageid, context);
        }

        public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(int windowsClusterNodeId, IDbContext context)
        {
            return FindBy(x => x.WindowsClusterNodeScannedId == windowsClusterNodeId, context).ToList();
        }

        public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(int windowsClusterNodeId, IDbContext context)
        {
            return FindBy(x => x.WindowsClusterNodeDestinationId == windowsClusterNodeId, context).ToList();
        }

        public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(int windowsClusterNodeId, IDbContext context)
        {
            return FindBy(x => x.WindowsClusterNodeSourceId == windowsClusterNodeId, context).ToList();
        }

        /// <summary>
        /// Whether a log with the compared log's event id and the new log's message was stored
        /// within 30 seconds of the new log's event time.
        /// </summary>
        public bool WindowsClusterLogExists(WindowsClusterLog windowsClusterLog, WindowsClusterLog windowsClusterLogToCompare, IDbContext context)
        {
            if (windowsClusterLog.NtlogMessage == null)
            {
                return false;
            }

            var earliest = windowsClusterLog.EventTimeCreated.AddSeconds(-30);
            var latest = windowsClusterLog.EventTimeCreated.AddSeconds(30);
            int eventId = windowsClusterLogToCompare.EventId;
            int messageId = windowsClusterLog.NtlogMessage.Id;
            return Any(x => x.EventTimeCreated >= earliest && x.EventTimeCreated <= latest && x.EventId == eventId && x.EventMessageId == messageId, context);
        }

        /// <summary>
        /// Deletes the cluster's logs at once in the database.
        /// </summary>
        public void RemoveByWindowsClusterId(int windowsClusterId, IDbContext context)
        {
            RemoveBy(x => x.WindowsClusterId == windowsClusterId, context);
        }

        /// <summary>
        /// Clears the link to the Hyper-V guest on the logs that have it.
        /// </summary>
        public void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                foreach (var log in GetDbSet(cm.Context).Where(x => x.HyperVGuestId == hyperVGuestId).ToList())
                {
                    log.HyperVGuestId = null;
                }

                cm.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes the logs read from the nodes and clears the nodes as source or destination on
        /// the logs that remain.
        /// </summary>
        public void RemoveAndCleanupWindowsClusterLogs(List<int> windowsClusterNodeIds, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var set = cm.Context.Set<WindowsClusterLog>();
                set.RemoveRange(set.Where(x => x.WindowsClusterNodeScannedId.HasValue && windowsClusterNodeIds.Contains(x.WindowsClusterNodeScannedId.Value)).ToList());
                foreach (var log in set.Where(x => (x.WindowsClusterNodeSourceId.HasValue && windowsClusterNodeIds.Contains(x.WindowsClusterNodeSourceId.Value))
                                                   || (x.WindowsClusterNodeDestinationId.HasValue && windowsClusterNodeIds.Contains(x.WindowsClusterNodeDestinationId.Value))).ToList())
                {
                    if (log.WindowsClusterNodeSourceId.HasValue && windowsClusterNodeIds.Contains(log.WindowsClusterNodeSourceId.Value))
                    {
                        log.WindowsClusterNodeSourceId = null;
                    }

                    if (log.WindowsClusterNodeDestinationId.HasValue && windowsClusterNodeIds.Contains(log.WindowsClusterNodeDestinationId.Value))
                    {
                        log.WindowsClusterNodeDestinationId = null;
                    }
                }

                cm.SaveChanges();
            }
        }
    }
}
