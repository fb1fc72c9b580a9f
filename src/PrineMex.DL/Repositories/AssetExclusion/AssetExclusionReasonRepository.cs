/*
 * Exposes the asset exclusion reason entity through the shared repository base, with no members of
 * its own beyond the factory-taking constructor.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class AssetExclusionReasonRepository : RepositoryBase<Domain.AssetExclusion.AssetExclusionReason>, IAssetExclusionReasonRepository
    {
        public AssetExclusionReasonRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
