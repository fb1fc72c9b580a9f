using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    public partial class SystemRecognitionQueueRepository
    {
        /// <summary>
        /// MAC addresses last recognized before the reference date and not queued.
        /// </summary>
        public List<string> GetMacAddressesWithoutRecentScan(DateTime referenceDate, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var queue = cm.Context.Set<SystemRecognitionQueue>();
                return cm.Context.Set<DeviceRecognition>()
                    .Where(r => r.RecognitionDate < referenceDate && !queue.Any(q => q.MacAddress == r.MacAddress))
                    .Select(r => r.MacAddress).Distinct().ToList();
            }
        }

        /// <summary>
        /// MAC addresses that have fingerprints but no recognition and are not queued.
        /// </summary>
        public List<string> GetMacAddressesWithoutAnyRecognitionDataAndNotInQueue(IDbContext context = null)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var queue = cm.Context.Set<SystemRecognitionQueue>();
                var recognitions = cm.Context.Set<DeviceRecognition>();
                return cm.Context.Set<DeviceFingerPrint>()
                    .Where(f => !recognitions.Any(r => r.MacAddress == f.MacAddress) && !queue.Any(q => q.MacAddress == f.MacAddress))
                    .Select(f => f.MacAddress).Distinct().ToList();
            }
        }

        /// <summary>
        /// MAC addresses with a fingerprint changed since its last recognition (dirty) and not queued.
        /// </summary>
        public List<string> GetMacAddressesWithDirtyDataAndNotInQueue(IDbContext context = null)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                var queue = cm.Context.Set<SystemRecognitionQueue>();
                return cm.Context.Set<DeviceFingerPrint>()
                    .Where(f => f.IsDirty && !queue.Any(q => q.MacAddress == f.MacAddress))
                    .Select(f => f.MacAddress).Distinct().ToList();
            }
        }

        /// <summary>
        /// Removes queue items added before the date whose MAC address has no fingerprint left;
        /// returns the number of rows removed.
        /// </summary>
        public int RemoveOldAndUnlinked(DateTime dateTimeToDelete)
        {
            using (var cm = new ContextManager(DbContextFactory))
            {
                var fingerPrints = cm.Context.Set<DeviceFingerPrint>();
                return RemoveBy(x => x.DateAdded < dateTimeToDelete && !fingerPrints.Any(f => f.MacAddress == x.MacAddress), cm.Context);
            }
        }
    }
}
