/*
 * Declares data access for AirWatchOrganizationGroup records. It adds one batch query that takes a
 * list of uuid strings and a FetchType and returns a list of groups.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IDL.AirWatch
{
    public interface IAirWatchOrganizationGroupRepository : IRepositoryBase<AirWatchOrganizationGroup>, ILsGenericRepository<AirWatchOrganizationGroup>
    {
        List<AirWatchOrganizationGroup> GetAllOrganizationGroupsByUuid(List<string> uuids, FetchType fetchType, IDbContext context);
    }
}
