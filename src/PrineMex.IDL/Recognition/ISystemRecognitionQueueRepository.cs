/*
 * Declares data access for SystemRecognitionQueue entities, including the context-free age
 * cleanup. Peek and Dequeue each take an item count. Three queries list MAC addresses by scan age,
 * missing recognition data or dirty data, the last two excluding addresses already in the queue.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Recognition
{
    public interface ISystemRecognitionQueueRepository : IRepositoryBase<SystemRecognitionQueue>, ILsGenericRepository<SystemRecognitionQueue>, ICanRemoveOldAndUnlinked
    {
        IList<SystemRecognitionQueue> Peek(int nrOfItems, EntityFramework.Toolkit.IDbContext context);
        /// <summary>
        /// Takes the same arguments as Peek, so only the implementation sets how the two differ.
        /// </summary>
        IList<SystemRecognitionQueue> Dequeue(int nrOfItems, EntityFramework.Toolkit.IDbContext context);
        List<string> GetMacAddressesWithoutRecentScan(DateTime referenceDate, EntityFramework.Toolkit.IDbContext context);
        List<string> GetMacAddressesWithoutAnyRecognitionDataAndNotInQueue(EntityFramework.Toolkit.IDbContext context = null);
        List<string> GetMacAddressesWithDirtyDataAndNotInQueue(EntityFramework.Toolkit.IDbContext context = null);
        /// <summary>
        /// Works on long ids, while the other queue queries work by MAC address.
        /// </summary>
        int RemoveIds(IList<long> ids, EntityFramework.Toolkit.IDbContext context);
    }
}
