/*
 * Declares data access for SccmSite entities, adding a list of sites for one SCCM server id with
 * an optional context.
 */
using System.Collections.Generic;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Sccm
{
    public interface ISccmSiteRepository : IRepositoryBase<SccmSite>, ILsGenericRepository<SccmSite>
    {
        List<SccmSite> GetSitesByServer(int sccmServerId, EntityFramework.Toolkit.IDbContext context = null);
    }
}
