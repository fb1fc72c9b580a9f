/*
 * Reads Intune scanning targets for one server name with schedules eager-loaded, in the same shape
 * as the ChromeOS repository.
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
    public class IntuneScanningTargetRepository : RepositoryBase<IntuneScanningTarget>, IIntuneScanningTargetRepository
    {
        public IntuneScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<IntuneScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            // ContextManager receives both the factory and the caller's context. It is disposed at
            // the end of the block, which is why ToList materializes the results inside it.
            using (var contextWrapper = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextWrapper.Context)
                    .Include(s => s.ScanSchedule)
                    .Where(s => s.ServerName == serverName)
                    .ToList();
            }
        }
    }
}
