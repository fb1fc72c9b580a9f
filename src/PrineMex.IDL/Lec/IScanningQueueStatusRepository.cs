/*
 * Declares data access for ScanningQueueRecord rows. GetTop100WithoutTrackingAndUncommitted
 * returns a list, and a second method attaches queue totals to a ScanningQueueMessage passed in by
 * the caller.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IDL.Lec
{
    public interface IScanningQueueStatusRepository : IRepositoryBase<ScanningQueueRecord>, ILsGenericRepository<ScanningQueueRecord>
    {
        List<ScanningQueueRecord> GetTop100WithoutTrackingAndUncommitted(IDbContext context);

        void AttachQueueTotalsToScanningQueueMessage(ScanningQueueMessage scanningQueueMessage, IDbContext context);
    }
}
