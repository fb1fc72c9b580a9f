/*
 * Reads Azure scanning targets for a server name regardless of case. Each target's schedule and
 * filter objects are eager-loaded through a ContextManager-wrapped context.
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
    public class AzureScanningTargetRepository : RepositoryBase<AzureScanningTarget>, IAzureScanningTargetRepository
    {
        public AzureScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AzureScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            // Lowered once outside the query; a null serverName throws here, before any database
            // work.
            string serverNameLower = serverName.ToLowerInvariant();
            using (var contextWrapper = new ContextManager(DbContextFactory, context))
            {
                // Lowering both sides makes the match case-insensitive, so "SrvA" finds a stored
                // "SRVA"; ToList loads the rows before the wrapper is disposed.
                return GetDbSet(contextWrapper.Context)
                    .Include(s => s.ScanSchedule)
                    .Include(s => s.FiltersAsObject)
                    .Where(s => s.ServerName.ToLower() == serverNameLower)
                    .ToList();
            }
        }
    }
}
