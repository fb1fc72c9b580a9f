/*
 * Reads ChromeOS scanning targets stored for one server name, with each schedule eager-loaded,
 * through a context obtained from ContextManager.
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
    public class ChromeOsScanningTargetRepository : RepositoryBase<ChromeOsScanningTarget>,
        IChromeOsScanningTargetRepository
    {
        public ChromeOsScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<ChromeOsScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextWrapper = new ContextManager(DbContextFactory, context))
            {
                // Compares the name as given, with no lowering as in the Azure query, so case
                // handling is left to the database comparison. ToList executes before the using
                // block disposes the wrapper.
                return GetDbSet(contextWrapper.Context)
                    .Include(s => s.ScanSchedule)
                    .Where(s => s.ServerName == serverName)
                    .ToList();
            }
        }
    }
}
