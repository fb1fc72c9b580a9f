/*
 * Reads asset journal records for batch work: one method returns the lowest-id rows up to a row
 * limit, another the highest id present, each through a ContextManager built from the factory and
 * the caller's context.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Lec
{
    public class AssetJournalRepository : RepositoryBase<AssetJournalRecord>, IAssetJournalRepository
    {
        public AssetJournalRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public ICollection<AssetJournalRecord> Take(IDbContext context, int numberOfRows = 5000)
        {
            // Ordering by Id makes each batch repeatable; with the default limit the rows with the
            // 5000 smallest ids come back.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context).OrderBy(a => a.Id)
                    .Take(numberOfRows)
                    .ToList();
        }

        public long GetMaxId(IDbContext context)
        {
            // Only Id is projected before sorting; an empty table yields 0, the default of long.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return GetDbSet(contextManager.Context).Select(a => a.Id).OrderByDescending(a => a).FirstOrDefault();
        }
    }
}
