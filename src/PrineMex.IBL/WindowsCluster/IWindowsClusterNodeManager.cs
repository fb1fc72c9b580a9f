/*
 * Contract for Windows cluster nodes: add or update a node, scan and save the node of an asset,
 * and scan a cluster from a ManagementScope. It also lists nodes, unlinks nodes or maps them to
 * ids by asset ids, removes them by cluster id, and re-points an asset id.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.WindowsCluster;
using System.Collections.Generic;
using System.Management;

namespace PrineMex.IBL.WindowsCluster
{
    public interface IWindowsClusterNodeManager
    {
        void AddOrUpdateWindowsClusterNode(Domain.WindowsCluster.WindowsClusterNode windowsClusterNode, IDbContext dbContext);
        /// <summary>
        /// Every parameter after domain is optional, the context included. A call can therefore
        /// pass only an asset id, the Hyper-V flag and a domain.
        /// </summary>
        void ScanAndSaveWindowsClusterNodeOfAsset( int assetId, bool isHyperVScanningAllowed , string domain , ManagementScope scope = null, ConnectionOptions connectionOptions = null, Domain.WindowsCluster.WindowsCluster clusterParameter = null  , IDbContext context = null );
        WindowsClusterNode GetWindowsClusterNodeByAssetId( int assetId, IDbContext context );
        Domain.WindowsCluster.WindowsCluster ScanWindowsCluster( ManagementScope scope, ConnectionOptions connectionOptions );
        List< Domain.WindowsCluster.WindowsClusterNode > GetAll(IDbContext context);
        void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext context);
        List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, IDbContext context);

        void RemoveByWindowsClusterIdAndSave(int windowsClusterId , IDbContext context);

        void UpdateAssetId(int oldAssetId, int newAssetId, IDbContext context);
    }
}
