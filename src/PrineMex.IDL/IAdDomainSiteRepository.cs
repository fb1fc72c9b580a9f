/*
 * Declares data access for AdDomainSite entities, adding a query that returns the list belonging
 * to one integer AD domain id.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    public interface IAdDomainSiteRepository : IRepositoryBase<AdDomainSite>, ILsGenericRepository<AdDomainSite>, ILsRepository
    {
        List<AdDomainSite> GetAdDomainSitesByAdDomain(int adDomainId, [NotNull] IDbContext context);
    }
}
