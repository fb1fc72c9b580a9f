/*
 * Finds WindowsComputerBaseScanningTarget entities by their ServerName, loading each one's
 * ScanningServer with it. The query gets its context through a ContextManager built from the
 * inherited factory and the caller's context, and is materialized before that manager is disposed.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AdComputerScanningTargetRepository : RepositoryBase<WindowsComputerBaseScanningTarget>,
        IAdComputerScanningTargetRepository
    {
        public AdComputerScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns every target whose ServerName equals serverName, as a new list that is empty
        /// when none match. Include makes EF fetch ScanningServer in the same query, so callers can
        /// read it without a further query.
        /// </summary>
        public List<WindowsComputerBaseScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .Include(scanningTarget => scanningTarget.ScanningServer)
                    .Where(scanningTarget => scanningTarget.ServerName == serverName).ToList();
            }
        }
    }
}
