/*
 * Reads and edits Windows cluster node rows by asset id or cluster id through the RepositoryBase
 * helpers. Every method takes the caller's IDbContext, so several calls can share one context. The
 * unlink and re-point methods load the matching nodes, change AssetId and save each node, while
 * removal by cluster id deletes all of that cluster's nodes in one call.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.WindowsCluster;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.WindowsCluster
{
    public class WindowsClusterNodeRepository : RepositoryBase<WindowsClusterNode>, IWindowsClusterNodeRepository
    {
        public WindowsClusterNodeRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Eager-loads the node's cluster and asset, and returns null when no node has this asset
        /// id.
        /// </summary>
        public WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, IDbContext context)
        {
            return GetDbSet(context)
                .Include(x => x.WindowsCluster)
                .Include(x => x.Asset)
                .FirstOrDefault(x => x.AssetId == assetId);
        }

        public void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext context)
        {
            // A null AssetId counts as 0 here, so nodes with no asset match only when assetIds
            // contains 0.
            var windowsClusterNodes = GetAll(context).Where(x => assetIds.Contains(x.AssetId ?? 0)).ToList();

            foreach (var windowsClusterNode in windowsClusterNodes)
            {
                windowsClusterNode.AssetId = null;
                UpdateAndSave(windowsClusterNode, context);
            }
        }

        public void UpdateAssetId(int oldAssetId, int newAssetId, IDbContext context)
        {
            var windowsClusterNodes = GetAll(context).Where(x => x.AssetId == oldAssetId).ToList();

            foreach (var windowsClusterNode in windowsClusterNodes)
            {
                windowsClusterNode.AssetId = newAssetId;
                UpdateAndSave(windowsClusterNode, context);
            }
        }

        public List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, IDbContext context)
        {
            // ToList loads the full matching entities before Select, so the Id projection runs in
            // memory rather than in the database query.
            return GetAll(context).Where(x => assetIds.Contains(x.AssetId ?? 0)).ToList().Select(x => x.Id).ToList();
        }

        public void RemoveByWindowsClusterIdAndSave(int windowsClusterId, IDbContext context)
        {
            var windowsClusterNodes = GetAll(context).Where(x => x.WindowsClusterId == windowsClusterId).ToList();
            RemoveAndSaveMultiple(windowsClusterNodes, context);
        }
    }
}
