/*
 * Returns the IP range scanning targets for one server name, each with its scanning server loaded
 * eagerly, using the base repository's DbSet and context factory.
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
    public class IpRangeScanningTargetRepository : RepositoryBase<IpRangeScanningTarget>, IIpRangeScanningTargetRepository
    {
        public IpRangeScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<IpRangeScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            // The factory and the caller's context both go to the context manager, and the query
            // runs on its Context.
            using (var contextManager = new ContextManager(this.DbContextFactory, context, null))
            {

                // ToList runs the query inside the using block, so the rows and their servers are
                // loaded before the manager is disposed.
                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.ScanningServer)
                    .Where(_ => _.ServerName == serverName)
                    .ToList();
            }
        }
    }
}
