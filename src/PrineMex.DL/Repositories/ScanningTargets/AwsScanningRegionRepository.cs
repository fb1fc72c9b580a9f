/*
 * Reads AWS scanning regions either by server name, with schedule and region eager-loaded, or by
 * region code. Each query goes through a ContextManager-wrapped context over the base DbSet.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AwsScanningRegionRepository : RepositoryBase<AwsScanningRegion>, IAwsScanningRegionRepository
    {
        public AwsScanningRegionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AwsScanningRegion> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextWrapper = new ContextManager(DbContextFactory, context))
            {
                // ToList materializes the rows inside the using block, so deferred query execution
                // does not outlive the wrapper.
                return GetDbSet(contextWrapper.Context)
                    .Include(s => s.ScanSchedule)
                    .Include(s => s.Region)
                    .Where(s => s.ServerName == serverName)
                    .ToList();
            }
        }

        public AwsScanningRegion GetScanningRegionByRegionCode(string regionCode, IDbContext context)
        {
            using (var contextWrapper = new ContextManager(DbContextFactory, context))
            {
                // Region is included so the returned entity carries it. FirstOrDefault yields null
                // when no code matches, and with no ordering it returns an unspecified one when
                // several match.
                return GetDbSet(contextWrapper.Context)
                    .Include(s => s.Region)
                    .FirstOrDefault(s => s.Region.Code == regionCode);
            }
        }
    }
}
