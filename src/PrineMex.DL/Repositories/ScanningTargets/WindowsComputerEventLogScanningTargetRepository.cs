/*
 * Returns the event log scanning targets, typed as the base event log target, for a server name,
 * with each target's scanning server loaded eagerly through the shared repository base.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class WindowsComputerEventLogScanningTargetRepository : RepositoryBase<BaseEventLogScanningTarget>, IWindowsComputerEventLogScanningTargetRepository
    {
        public WindowsComputerEventLogScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context, null))
            {

                // Unlike the SCCM lookup, this comparison lowers neither side. ToList runs the
                // query before the context manager is disposed.
                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.ScanningServer)
                    .Where(_ => _.ServerName == serverName)
                    .ToList();
            }
        }
    }
}
