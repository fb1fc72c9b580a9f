/*
 * Declares data access for AdDomainOu entities, adding a query that returns the list belonging to
 * one integer AD domain id.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    public interface IAdDomainOuRepository : IRepositoryBase<AdDomainOu>, ILsGenericRepository<AdDomainOu>, ILsRepository
    {
        List<AdDomainOu> GetAdDomainOusByAdDomain(int adDomainId, [NotNull] IDbContext context);
    }
}
