/*
 * Declares data access for AssetGroup entities and their links to assets. Links are keyed by a
 * group id and asset id pair, and a link's id is a long.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IAssetGroupRepository : IRepositoryBase<AssetGroup>, ILsGenericRepository<AssetGroup>, ILsRepository
  {
    AssetGroup GetAssetGroupById(int id, [NotNull] IDbContext context);
    /// <summary>
    /// Returns the new link's id as a long, the same type GetAssetGroupLinkId returns for the same
    /// group and asset pair.
    /// </summary>
    long AddAssetGroupLink(int assetGroupId, int assetId, [NotNull] IDbContext context);
    void DeleteAssetGroupLink(int assetGroupId, int assetId, [NotNull] IDbContext context);
    long GetAssetGroupLinkId(int assetGroupId, int assetId, [NotNull] IDbContext context);
    void AddAssetsToDefaultGroup(IEnumerable<int> assetGroupLinksToCreate, [NotNull] IDbContext context);
  }
}
