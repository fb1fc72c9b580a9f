/*
 * Declares data access for SccmServer entities, adding a lookup by name and domain that also takes
 * a FetchType and an optional context.
 */
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Sccm
{
    public interface ISccmServerRepository : IRepositoryBase<SccmServer>, ILsGenericRepository<SccmServer>
    {
        SccmServer GetByNameAndDomain(string name, string domain, FetchType fetchType, EntityFramework.Toolkit.IDbContext context = null);
    }
}
