/*
 * Serves workgroup or domain exclusions via the shared repository base; its sole member is the
 * constructor handing the context factory to the base.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class WorkgroupOrdomainExclusionRepository : RepositoryBase<Domain.AssetExclusion.WorkgroupOrDomainExclusion>, IWorkgroupOrDomainExclusionRepository
    {
        public WorkgroupOrdomainExclusionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
