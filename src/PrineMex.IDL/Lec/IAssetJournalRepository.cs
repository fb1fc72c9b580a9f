/*
 * Declares data access for AssetJournalRecord rows. Take reads a collection whose size defaults to
 * 5,000 rows, and GetMaxId returns the id as a long.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IDL.Lec
{
    public interface IAssetJournalRepository : IRepositoryBase<AssetJournalRecord>, ILsGenericRepository<AssetJournalRecord>
    {
        ICollection<AssetJournalRecord> Take(IDbContext context, int numberOfRows = 5_000);
        long GetMaxId(IDbContext context);
    }
}
