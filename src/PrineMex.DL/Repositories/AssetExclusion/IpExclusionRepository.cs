/*
 * Gives the IP exclusion entity the shared repository base's operations and adds nothing but a
 * constructor passing the context factory up.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class IpExclusionRepository : RepositoryBase<Domain.AssetExclusion.IpExclude>, IIpExclusionRepository
    {
        public IpExclusionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
