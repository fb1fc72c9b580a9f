/*
 * Reads the domain-site rows that belong to one domain, querying through the base repository's
 * DbSet with the caller's context handed to a ContextManager.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.ActiveDirectory
{
    public class AdDomainSiteRepository : RepositoryBase<AdDomainSite>, IAdDomainSiteRepository
    {
        public AdDomainSiteRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<AdDomainSite> GetAdDomainSitesByAdDomain(int adDomainId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The filter on AdDomainId is materialised inside the using block, so the query
                // runs before the ContextManager is disposed. A domain with no sites gives an
                // empty list.
                var query = GetDbSet(contextManager.Context)
                    .Where(x => x.AdDomainId == adDomainId);
                
                return query.ToList();
            }
        }
    }
}
