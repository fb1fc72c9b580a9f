/*
 * Declares data access for AssetCustom records. It adds lookups by record id or asset id, an
 * explicit create, and state updates that take an AssetCustomStateEnum value.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using EntityFramework.Toolkit;

namespace PrineMex.IDL
{
  public interface IAssetCustomRepository : IRepositoryBase<AssetCustom>, ILsGenericRepository<AssetCustom>, ILsRepository
  {
    AssetCustom GetByAssetCustomId(int id, [NotNull] IDbContext context);
    AssetCustom GetByAssetId(int assetId, [NotNull] IDbContext context);
    AssetCustom CreateAssetCustom(AssetCustom assetCustom, [NotNull] IDbContext context);
    void SetAssetCustomState(int assetId, AssetCustomStateEnum assetCustomState, [NotNull] IDbContext context);
    /// <summary>
    /// List overload that applies one state value to many asset ids in a single call.
    /// </summary>
    void SetAssetCustomState(List<int> assetsIds, AssetCustomStateEnum assetCustomState, [NotNull] IDbContext context);
  }
}
