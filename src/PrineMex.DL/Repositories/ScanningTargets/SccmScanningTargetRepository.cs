/*
 * Finds the SCCM scanning targets whose server name matches the given one in any letter case, and
 * loads each target's scan schedule along with it.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class SccmScanningTargetRepository : RepositoryBase<SccmScanningTarget>, ISccmScanningTargetRepository
    {
        public SccmScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<SccmScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            // Both sides are lowered so that case is ignored: "SRV01" becomes "srv01" and matches
            // a stored "Srv01". A null serverName throws here before any query runs.
            var lowerServerName = serverName.ToLowerInvariant();
            using (var contextManager = new ContextManager(this.DbContextFactory, context, null))
            {

                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.ScanSchedule)
                    .Where(_ => _.ServerName.ToLower() == lowerServerName)
                    .ToList();
            }
        }
    }
}
