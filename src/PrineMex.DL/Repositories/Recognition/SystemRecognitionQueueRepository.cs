/*
 * Uses the SystemRecognitionQueue table as a priority queue: GetQueuedItems orders rows by
 * Priority then DateAdded and takes a count, and both Peek and Dequeue read through it. Peek only
 * reads, logging any error and returning an empty list; Dequeue reads and then bulk-deletes
 * exactly the rows it returns. RemoveIds bulk-deletes by id and reports how many rows went.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Logging;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// Recognition repository for handling calls in relation to the recognition tables: DevicesRecognition, SystemsRecognitionQueue & ApplicationRecognitions
    /// </summary>
    public partial class SystemRecognitionQueueRepository : RepositoryBase<SystemRecognitionQueue>, ISystemRecognitionQueueRepository
    {
        #region Constructor
        public SystemRecognitionQueueRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        #endregion Constructor

        #region IRecognitionSystemQueueRepository

        public IList<SystemRecognitionQueue> Peek(int nrOfItems, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Starts empty so a failed read still returns an empty list, not null.
                IList<SystemRecognitionQueue> itemsFromQueue = new List<SystemRecognitionQueue>();
                try
                {
                    itemsFromQueue = GetQueuedItems(nrOfItems, cm.Context).ToList();
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.LsRecognition, LogLevel.Error, ex, "Could not peak item on SystemRecognitionQueue");
                }

                return itemsFromQueue;
            }
        }

        public IList<SystemRecognitionQueue> Dequeue(int nrOfItems, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var queuedItemsToProcess = GetQueuedItems(nrOfItems, cm.Context);
                // Materialising here fixes the row set, so the ids deleted below are the ones
                // returned.
                var systemQueueEntities = queuedItemsToProcess.ToList();

                // Delete runs as one SQL statement on the returned ids, outside the change tracker.
                // Only rows returned to the caller are removed.
                var ids = systemQueueEntities.Select(x => x.Id).ToList();
                cm.Context.Set<SystemRecognitionQueue>().Where(x => ids.Contains(x.Id)).Delete();
                // The bulk Delete has already run against the database; this save covers only
                // other pending changes on the context.
                cm.Context.SaveChanges();

                return systemQueueEntities;
            }
        }

        public int RemoveIds(IList<long> ids, IDbContext context)
        {
            var removed = 0;
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // An empty list skips the delete query but still saves, returning 0; with ids {4,
                // 7} where only 4 exists, Delete reports 1.
                if (ids.Count > 0)
                {
                    removed += cm.Context.Set<SystemRecognitionQueue>().Where(x => ids.Contains(x.Id)).Delete();
                }
                cm.SaveChanges();
            }
            return removed;
        }

        /// <summary>
        /// Lower Priority values come first and ties go to the older DateAdded, so rows (1, t2),
        /// (0, t3), (1, t1) with nrOfItems 2 give (0, t3) then (1, t1); the query stays deferred
        /// until callers enumerate it.
        /// </summary>
        private static IQueryable<SystemRecognitionQueue> GetQueuedItems(int nrOfItems, IDbContext context)
        {
            return context.Set<SystemRecognitionQueue>()
                          .OrderBy(x => x.Priority).ThenBy(x => x.DateAdded)
                          .Take(nrOfItems);
        }

        #endregion IRecognitionSystemQueueRepository
    }
}
