/*
 * Loads event-log scanning targets for one server name, with each target's ScanningServer loaded
 * in the same query. The constructor passes the context factory to RepositoryBase, and
 * GetByServerName pairs that factory with the caller's context through ContextManager.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AdPathEventLogScanningTargetRepository : RepositoryBase<BaseEventLogScanningTarget>, IAdPathEventLogsScanningTargetRepository
    {
        public AdPathEventLogScanningTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        public List<BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the query inside the using block, so the rows and their
                // ScanningServer are loaded before the manager is disposed. When no target
                // matches, the result is an empty list.
                return
                    GetDbSet(manager.Context)
                        .Include(s => s.ScanningServer)
                        .Where(s => s.ServerName == serverName)
                        .ToList();
            }
        }
    }
}
