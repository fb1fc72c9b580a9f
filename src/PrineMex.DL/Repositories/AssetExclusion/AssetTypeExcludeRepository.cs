/*
 * Repository for asset type exclusions that adds one lookup by primary key to the base
 * repository's operations.
 */
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class AssetTypeExcludeRepository : RepositoryBase<AssetTypeExclude>, IAssetTypeExcludeRepository
    {
        public AssetTypeExcludeRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId, IDbContext context)
        {
            // Queries the DbSet of the passed context directly and returns null when no exclusion
            // has that id.
            return GetDbSet(context).FirstOrDefault(x => x.Id == assetTypeExclusionId);
        }
    }
}
