/*
 * Reads Active Directory organizational units through Entity Framework, on top of the generic
 * repository base, and can filter them by the domain they belong to.
 */
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;



namespace PrineMex.DL.Repositories.ActiveDirectory
{
    public class AdDomainOuRepository : RepositoryBase<AdDomainOu>, IAdDomainOuRepository
    {
        public AdDomainOuRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns every OU whose AdDomainId equals the given id, or an empty list when none match;
        /// ToList loads them before the context manager is disposed.
        /// </summary>
        public List<AdDomainOu> GetAdDomainOusByAdDomain(int adDomainId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(o => o.AdDomainId == adDomainId).ToList();
            }
        }
    }
}
