/*
 * Records which assets are nodes of a Windows cluster and links each stored cluster to its node
 * assets. A scan entry point takes a cluster either from the caller or from a WMI scan, then
 * matches it to a stored cluster by Fqdn. If Hyper-V scanning is allowed, it merges the scanned
 * node names into the stored cluster and saves the whole cluster. Otherwise it saves only the
 * asset's own node record. Every method wraps its work in a ContextManager built from the factory
 * and the caller's context, and passes that context down to nested calls so they share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Ralvorix.Scanning.Wmi;
using PrineMex.Domain.WindowsCluster;
using PrineMex.DL.Toolkit;
using PrineMex.IBL;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.WindowsCluster;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using EntityFramework.Toolkit;

namespace PrineMex.BL.WindowsCluster
{
    public class WindowsClusterNodeManager : IWindowsClusterNodeManager
    {
        private readonly IWindowsClusterNodeRepository windowsClusterNodeRepo;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IWmiWindowsClusterNodeManager wmiWinowsClusterNodeManager;
        private readonly IWindowsClusterManager windowsClusterManager;
        private readonly IAssetManager assetManager;
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Each of the six dependencies is required; a null one throws ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public WindowsClusterNodeManager(
            IWindowsClusterNodeRepository windowsClusterNodeRepository, IWmiWindowsClusterNodeManager wmiWindowsClusterNodeManager,
            IWindowsClusterManager windowsClusterManager, IDbContextFactory dbContextFactory, IAssetManager assetManager, IDateTimeService dateTimeService)
        {
            this.windowsClusterNodeRepo = windowsClusterNodeRepository ?? throw new ArgumentNullException("windowsClusterNodeRepository");
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            wmiWinowsClusterNodeManager = wmiWindowsClusterNodeManager ?? throw new ArgumentNullException("wmiWindowsClusterNodeManager");
            this.windowsClusterManager = windowsClusterManager ?? throw new ArgumentNullException("windowsClusterManager");
            this.assetManager = assetManager ?? throw new ArgumentNullException("assetManager");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        /// <summary>
        /// Stamps LastChanged with database time before saving. Any exception from the repository
        /// is logged and swallowed, so the caller is not told the save failed;
        /// ScanAndSaveWindowsClusterNodeOfAsset still calls SaveChanges afterwards.
        /// </summary>
        public void AddOrUpdateWindowsClusterNode(WindowsClusterNode windowsClusterNode, IDbContext dbContext)
        {
            using (var db = new ContextManager(dbContextFactory, dbContext))
            {
                windowsClusterNode.LastChanged = dateTimeService.GetDatabaseDateTime();
                try
                {
                    windowsClusterNodeRepo.AddOrUpdateAndSave(windowsClusterNode, db.Context);
                }
                catch (Exception e)
                {
                    var logMessage =
                        "Getting exception from AddOrUpdateWindowsClusterNode repo add method: {0}. Inputs: AssetUnique: {1}, AssetId: {2}, LastChanged: {3}. WindowsClusterNode ClusterNodes Count if exists: {4}, cluster fqdn if exists: {5}, cluster name if exists: {6}, cluster ip if exists: {7}, nodedestinationlogscount if exists: {8}, NodeScannedLogsCount: {9}, NodeSourceLogsCount: {10}";

                    // Every access is null-conditional so the log line can still be built for a
                    // partly filled node; a missing collection prints as an empty value rather
                    // than throwing inside the catch.
                    var msg = string.Format(logMessage, e.Message,
                        windowsClusterNode?.Asset?.AssetUnique, windowsClusterNode?.AssetId, windowsClusterNode?.LastChanged,
                        windowsClusterNode?.WindowsCluster?.ClusterNodes?.Count(),
                        windowsClusterNode?.WindowsCluster?.Fqdn, windowsClusterNode?.WindowsCluster?.Name, windowsClusterNode?.WindowsCluster?.IpAddress, windowsClusterNode?.WindowsClusterNodeDestinationClusterLogs?.Count, windowsClusterNode?.WindowsClusterNodeScannedClusterLogs?.Count, windowsClusterNode?.WindowsClusterNodeSourceClusterLogs?.Count);

                    Logging.LogSection(LogSection.SolarWinds, LogLevel.Error,
                        msg);
                }
            }
        }

        /// <summary>
        /// The cluster passed by the caller takes precedence. A WMI scan runs only when no cluster
        /// is passed and both scope and connectionOptions are given. If neither source yields a
        /// cluster, the method returns before saving anything, so no new node record is written.
        /// </summary>
        public void ScanAndSaveWindowsClusterNodeOfAsset(int assetId, bool isHyperVScanningAllowed, string domain, ManagementScope scope = null, ConnectionOptions connectionOptions = null, Domain.WindowsCluster.WindowsCluster clusterParameter = null, IDbContext context = null)
        {
            using (var db = new ContextManager(dbContextFactory, context))
            {
                var windowsClusterNode = GetWindowsClusterNodeByAssetId(assetId, db.Context);
                if (windowsClusterNode == null)
                {
                    // This new node exists only in memory until one of the save paths below writes
                    // it.
                    windowsClusterNode = new WindowsClusterNode { AssetId = assetId };
                }

                var cluster = clusterParameter;
                if (clusterParameter == null && scope != null && connectionOptions != null)
                {
                    cluster = ScanWindowsCluster(scope, connectionOptions);
                }
                if (cluster == null) return;

                windowsClusterNode.WindowsCluster = cluster;

                // A stored cluster with the same Fqdn is reused, so the node points at the
                // existing row rather than a second copy. Only Fqdn and Name are copied from the
                // scan; IpAddress on the stored row is left unchanged.
                var windowsClusterFromDb = windowsClusterManager.GetWindowsClusterByFqdn(cluster.Fqdn, db.Context);
                if (windowsClusterFromDb != null)
                {
                    windowsClusterFromDb.Fqdn = cluster.Fqdn;
                    windowsClusterFromDb.Name = cluster.Name;

                    windowsClusterNode.WindowsCluster = windowsClusterFromDb;
                    windowsClusterNode.WindowsClusterId = windowsClusterFromDb.Id;
                }

                // On the Hyper-V path only the cluster is passed on, not windowsClusterNode. With
                // true, ProcessWindowsClusterNode skips ReduceHyperVInfo and saves the node with
                // its cluster as is.
                if (isHyperVScanningAllowed)
                {
                    ProcessWindowsClusterAndNode(windowsClusterFromDb, cluster, domain, db.Context);
                }
                else
                {
                    ProcessWindowsClusterNode(windowsClusterNode, db.Context, true);
                }
                // Commits whatever is still pending on the shared context, including the Fqdn and
                // Name copied onto the stored cluster.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Merges scanned nodes into the stored cluster by case-insensitive AssetName and keeps
        /// stored nodes the scan did not report. For example, take stored nodes "HostA" and a
        /// nameless node whose AssetId points to "HostB", and scanned nodes "hosta" and "HostC".
        /// The nameless node is named "HostB", and only "HostC" is added.
        /// </summary>
        private void ProcessWindowsClusterAndNode(Domain.WindowsCluster.WindowsCluster windowsClusterFromDb, Domain.WindowsCluster.WindowsCluster cluster, string domain, IDbContext db)
        {
            using (var ctx = new ContextManager(dbContextFactory, db))
            {
                Domain.WindowsCluster.WindowsCluster clusterToSave = null;
                if (windowsClusterFromDb != null)
                {
                    foreach (var clusterNodeFromDb in windowsClusterFromDb.ClusterNodes)
                    {
                        // Missing names are filled from the linked asset first. Otherwise the name
                        // match below would treat those nodes as absent and add duplicates.
                        if (string.IsNullOrEmpty(clusterNodeFromDb.AssetName))
                        {
                            if (clusterNodeFromDb.AssetId.HasValue)
                            {
                                clusterNodeFromDb.AssetName =
                                    assetManager.GetAsset(clusterNodeFromDb.AssetId.Value, ctx.Context).AssetName;
                            }
                        }
                    }
                    foreach (var clusterNodeFromScan in cluster.ClusterNodes)
                    {
                        // All returns true on an empty list, so a stored cluster with no nodes
                        // receives every scanned node. Stored nodes with empty names never count
                        // as a match.
                        if (windowsClusterFromDb.ClusterNodes.All(x => 
                                string.IsNullOrEmpty(x.AssetName) || !x.AssetName.Equals(clusterNodeFromScan.AssetName, StringComparison.OrdinalIgnoreCase)))
                        {
                            // The added node carries only its name; its asset link is resolved in
                            // the loop below.
                            windowsClusterFromDb.ClusterNodes.Add(new WindowsClusterNode{AssetName = clusterNodeFromScan.AssetName});
                        }
                    }
                    clusterToSave = windowsClusterFromDb;
                }
                else
                {
                    // With no stored cluster, the scanned cluster and its nodes are saved as new,
                    // after the same asset lookup.
                    clusterToSave = cluster;
                }
                // Read once so every node saved in this pass gets the same LastChanged value.
                var now = dateTimeService.GetDatabaseDateTime();
                foreach (var clusterNode in clusterToSave.ClusterNodes)
                {
                    if (!clusterNode.AssetId.HasValue)
                    {
                        // Only nodes without an asset link are looked up, by name within the given
                        // domain. A node with no matching asset is saved with AssetId still null.
                        var asset = assetManager.GetAssetByAssetNameInDomain(clusterNode.AssetName, domain, ctx.Context);

                        if (asset != null)
                        {
                            clusterNode.AssetId = asset.Id;
                            clusterNode.Asset = asset;
                        }
                    }
                    clusterNode.LastChanged = now;
                }

                windowsClusterManager.AddOrUpdateAndSave(clusterToSave, ctx.Context);
            }
        }

        private void ProcessWindowsClusterNode(WindowsClusterNode windowsClusterNode, IDbContext db, bool isHyperVAllowed)
        {
            // A null node is ignored without saving. When Hyper-V data is not allowed, the node is
            // swapped for a reduced copy before the save.
            if (windowsClusterNode == null) return;
            if (!isHyperVAllowed)
            {
                windowsClusterNode = ReduceHyperVInfo(windowsClusterNode);
            }
            AddOrUpdateWindowsClusterNode(windowsClusterNode, db);
        }

        /// <summary>
        /// Builds a new node carrying only AssetId, dropping its cluster, cluster id and logs; the
        /// input object is left unmodified.
        /// </summary>
        public WindowsClusterNode ReduceHyperVInfo(WindowsClusterNode windowsClusterNode)
        {
            return new WindowsClusterNode { AssetId = windowsClusterNode.AssetId };
        }

        public WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, IDbContext context)
        {
            return windowsClusterNodeRepo.GetWindowsClusterNodeByAssetId(assetId, context);
        }

        /// <summary>
        /// The call goes straight to the WMI manager. ScanAndSaveWindowsClusterNodeOfAsset treats a
        /// null result as no cluster found.
        /// </summary>
        public Domain.WindowsCluster.WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            return wmiWinowsClusterNodeManager.ScanWindowsCluster(scope, connectionOptions);
        }

        public List<WindowsClusterNode> GetAll(IDbContext context)
        {
            // ToList runs the repository query at once against the given context.
            return windowsClusterNodeRepo.GetAll(context).ToList();
        }
        /// <summary>
        /// This and the remaining methods pass their arguments straight to the repository with the
        /// caller's context and add no logic here.
        /// </summary>
        public void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext context)
        {
            windowsClusterNodeRepo.UnlinkWindowsClusterNodesByAssetIds(assetIds, context);
        }
        public List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, IDbContext context)
        {
            return windowsClusterNodeRepo.GetWindowsClusterNodeIdsByAssetIds(assetIds, context);
        }
        public void RemoveByWindowsClusterIdAndSave(int windowsClusterId, IDbContext context)
        {
            windowsClusterNodeRepo.RemoveByWindowsClusterIdAndSave(windowsClusterId, context);
        }
        public void UpdateAssetId(int oldAssetId, int newAssetId, IDbContext context)
        {
            windowsClusterNodeRepo.UpdateAssetId(oldAssetId, newAssetId, context);
        }
    }
}
