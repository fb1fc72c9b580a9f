/*
 * Looks up an Intune container by its AppId and loads, in the same call, its tenant, that tenant's
 * company and the company's asset.
 */
using System.Linq;
using System.Data.Entity;
using EntityFramework.Toolkit;
using Z.EntityFramework.Plus;
using PrineMex.Domain.Intune;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Intune;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories.Intune
{
    public class IntuneContainerRepository : RepositoryBase<IntuneContainer>, IIntuneContainerRepository
    {
        public IntuneContainerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IntuneContainer GetByAppId(string appId, IDbContext context)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context))
            {
                // Each IncludeOptimizedByPath adds one deeper level of the navigation chain.
                // FirstOrDefault returns null when no container has the AppId and takes the first
                // one when several do.
                return GetDbSet(cm.Context)
                        .IncludeOptimizedByPath("IntuneTenant")
                        .IncludeOptimizedByPath("IntuneTenant.Company")
                        .IncludeOptimizedByPath("IntuneTenant.Company.Asset")
                        .FirstOrDefault(a => a.AppId == appId);
            }
        }
    }
}
