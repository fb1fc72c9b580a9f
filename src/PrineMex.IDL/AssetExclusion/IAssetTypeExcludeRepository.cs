/*
 * Declares data access for AssetTypeExclude records, adding a single lookup by the integer
 * assetTypeExclusionId.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IAssetTypeExcludeRepository : IRepositoryBase<AssetTypeExclude>, ILsGenericRepository<AssetTypeExclude>
    {
        AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId, IDbContext context);
    }
}
