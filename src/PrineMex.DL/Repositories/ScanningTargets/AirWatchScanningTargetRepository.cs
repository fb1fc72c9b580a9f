/*
 * Returns AirWatch scanning targets whose ServerName equals a given name, each with its
 * ScanSchedule loaded. The query runs on a context chosen through ContextManager from the factory
 * held by RepositoryBase and the context the caller passes in.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using System.Linq;
using System.Data.Entity;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AirWatchScanningTargetRepository : RepositoryBase<AirWatchScanningTarget>, IAirWatchScanningTargetRepository
    {
        public AirWatchScanningTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public List<AirWatchScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                // Include fetches ScanSchedule in the same query. ToList runs the query before the
                // using block disposes the manager. When nothing matches, the result is an empty
                // list.
                return
                    GetDbSet(manager.Context)
                        .Include(s => s.ScanSchedule)
                        .Where(s => s.ServerName == serverName)
                        .ToList();
            }
        }
    }
}
