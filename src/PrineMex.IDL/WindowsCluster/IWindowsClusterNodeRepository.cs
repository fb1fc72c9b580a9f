/*
 * Declares data access for WindowsClusterNode entities. It adds a node lookup by asset id,
 * unlinking and id listing for an asset id list, a change from an old asset id to a new one, and
 * removal by cluster id. Every added member takes the caller's database context.
 */
using System.Collections.Generic;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.WindowsCluster
{
    public interface IWindowsClusterNodeRepository : IRepositoryBase<WindowsClusterNode>, ILsGenericRepository<WindowsClusterNode>
    {
        WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, EntityFramework.Toolkit.IDbContext context);
        void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, EntityFramework.Toolkit.IDbContext context);
        void UpdateAssetId(int oldAssetId, int newAssetId, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Maps a list of asset ids to a list of node ids.
        /// </summary>
        List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, EntityFramework.Toolkit.IDbContext context);
        void RemoveByWindowsClusterIdAndSave(int windowsClusterId, EntityFramework.Toolkit.IDbContext context);
    }
}
