/*
 * Loads AirWatch organization groups whose Uuid is in a given list, with related data chosen by
 * FetchType through the Include extension for group queries.
 */
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.AirWatch;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AirWatch
{
    public class AirWatchOrganizationGroupRepository : RepositoryBase<AirWatchOrganizationGroup>,
        IAirWatchOrganizationGroupRepository
    {

        public AirWatchOrganizationGroupRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public List<AirWatchOrganizationGroup> GetAllOrganizationGroupsByUuid(List<string> uuids, FetchType fetchType, IDbContext context)
        {
            using (var c = new ContextManager(DbContextFactory, context))
            {
                // The uuids list becomes a Contains filter in the query, so an empty list matches
                // no group. Results are materialized before the context manager is disposed.
                return GetDbSet(c.Context)
                    .Where(og => uuids.Contains(og.Uuid))
                    .Include(fetchType)
                    .ToList();
            }
        }
    }
}
