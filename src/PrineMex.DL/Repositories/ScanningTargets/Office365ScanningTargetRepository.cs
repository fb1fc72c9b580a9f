/*
 * Reads Office 365 scanning targets either as all targets for a server name or as one target by
 * id, with each target's scan schedule loaded eagerly. Both queries run on the Context of a
 * context manager built from the factory and the caller's context.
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
    public class Office365ScanningTargetRepository : RepositoryBase<Office365ScanningTarget>, IOffice365ScanningTargetRepository
    {
        public Office365ScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<Office365ScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context, null))
            {

                // ToList loads the list before the using block ends, and a server name with no
                // targets gives an empty list.
                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.ScanSchedule)
                    .Where(_ => _.ServerName == serverName)
                    .ToList();
            }
        }

        public Office365ScanningTarget GetByTargetId(int targetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context, null))
            {

                // FirstOrDefault returns null when no target has the given id, so callers must
                // handle a missing target.
                return this.GetDbSet(contextManager.Context)
                    .Include(_ => _.ScanSchedule)
                    .FirstOrDefault(_ => _.Id == targetId);
            }
        }
    }
}
