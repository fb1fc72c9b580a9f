/*
 * Reads the scanning queue for display without change tracking. Both public methods open a
 * TransactionScope at read-uncommitted isolation, so they may see rows other transactions have not
 * yet committed. One returns 100 queue rows ranked by scan progress type; the other counts IP and
 * Windows entries onto a queue message the caller passes in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Lec
{
    public class ScanningQueueStatusRepository : RepositoryBase<ScanningQueueRecord>, IScanningQueueStatusRepository
    {
        public ScanningQueueStatusRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<ScanningQueueRecord> GetTop100WithoutTrackingAndUncommitted(IDbContext context)
        {
            // GetAllAsNoTracking hands back a list, so the whole queue is loaded and the ranking
            // and Take(100) run in memory.
            using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required,
                new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
                return GetAllAsNoTracking(context)
                    .OrderBy(a => GetOrderValueForScanProgressType(a.ScanProgressTypeDetails.ScanProgressType))
                    .ThenByDescending(a => a.ActiveFromApp)
                    .Take(100).ToList();
        }

        /// <summary>
        /// Used to determine which rows to show on top first when using GetTop100WithoutTrackingAndUncommitted()
        /// </summary>
        private static int GetOrderValueForScanProgressType(ScanProgressType scanProgressType)
        {
            // Lower values sort first: Pending 0, LanIpScan 1, LanWindows 2, LanCached 3, any
            // other type 4; ties put the highest ActiveFromApp value first.
            switch (scanProgressType)
            {
                case ScanProgressType.LanWindows:
                    return 2;
                case ScanProgressType.Pending:
                    return 0;
                case ScanProgressType.LanCached:
                    return 3;
                case ScanProgressType.LanIpScan:
                    return 1;
                default:
                    return 4;
            }
        }

        public void AttachQueueTotalsToScanningQueueMessage(
            ScanningQueueMessage scanningQueueMessage, IDbContext context)
        {
            using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required,
                new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
            {
                // The queue is read once and both totals are counted from this one list, so they
                // come from the same snapshot.
                IList<ScanningQueueRecord> scanningQueueRecords = GetAllAsNoTracking(context);
                scanningQueueMessage.TotalInIpQueue = scanningQueueRecords.Count(a =>
                    a.ScanProgressTypeDetails.ScanProgressType == ScanProgressType.LanIpScan);

                scanningQueueMessage.TotalInWindowsQueue = scanningQueueRecords.Count(a =>
                    a.ScanProgressTypeDetails.ScanProgressType == ScanProgressType.LanWindows);
            }
        }
    }
}
