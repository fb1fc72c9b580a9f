/*
 * Maintains the device recognition queue table through the repository. Three Queue* methods each
 * open their own ContextManager, ask the repository for one set of MAC addresses (no recognition
 * data, dirty data, or no recent scan), and hand them to QueueDevices, which adds one row per
 * address and saves once. Peek, Dequeue and DeleteBatchFromQueue work on a context supplied by the
 * caller. TryEnqueueDevice adds a single address only when it is not blank and not already queued.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.DL.Toolkit;
using EntityFramework.Toolkit;
using System.Linq;
using PrineMex.IBL.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Recognition
{
    /// <summary>
    /// Each queued row stores the MAC address, the priority enum cast to int, and the database time
    /// at which it was added.
    /// </summary>
    public class RecognitionQueueManager : IRecognitionQueueManager
    {
        private readonly ISystemRecognitionQueueRepository _systemRecognitionQueueRepository;
        private readonly IDateTimeService _dateTimeService;
        private readonly IDbContextFactory _dbContextFactory;

        public RecognitionQueueManager(ISystemRecognitionQueueRepository systemRecognitionQueueRepository, IDateTimeService dateTimeService, IDbContextFactory dbContextFactory)
        {
            _systemRecognitionQueueRepository = systemRecognitionQueueRepository ?? throw new ArgumentNullException(nameof(systemRecognitionQueueRepository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <summary>
        /// Reads up to 1000 queue entries through the repository on the caller's context; what
        /// "peek" leaves in place is decided by the repository.
        /// </summary>
        public IList<SystemRecognitionQueue> Peek(IDbContext context)
        {
            return _systemRecognitionQueueRepository.Peek(nrOfItems: 1000, context: context);
        }

        /// <summary>
        /// Same batch size of 1000 as Peek; the removal semantics come from the repository's
        /// Dequeue.
        /// </summary>
        public IList<SystemRecognitionQueue> Dequeue(IDbContext context)
        {
            return _systemRecognitionQueueRepository.Dequeue(nrOfItems: 1000, context: context);
        }

        /// <summary>
        /// Returns true only when the repository reports exactly ids.Count rows removed, so any
        /// shortfall (for example ids already gone) gives false; the rows that were removed stay
        /// removed.
        /// </summary>
        public bool DeleteBatchFromQueue(IList<long> ids, IDbContext context)
        {
            return _systemRecognitionQueueRepository.RemoveIds(ids, context) == ids.Count;
        }

        public void QueueNewDevices()
        {
            // The manager is created from the factory alone, so it supplies its own context, and
            // the using declaration disposes it at the end of the method.
            using var ctxManager = new ContextManager(contextFactory: _dbContextFactory);

            // Change detection is turned off because the batch only adds new entities; the single
            // SaveChanges in QueueDevicesInternal still writes them.
            ctxManager.DisableChangeDetection();

            var macAddresses = _systemRecognitionQueueRepository.GetMacAddressesWithoutAnyRecognitionDataAndNotInQueue(ctxManager.Context);

            QueueDevices(macAddresses, RecognitionQueuePriority.New, ctxManager.Context);
        }

        public void QueueUpdatedDevices()
        {
            using var ctxManager = new ContextManager(contextFactory: _dbContextFactory);

            ctxManager.DisableChangeDetection();

            var macAddresses = _systemRecognitionQueueRepository.GetMacAddressesWithDirtyDataAndNotInQueue(ctxManager.Context);

            QueueDevices(macAddresses, RecognitionQueuePriority.IsDirty, ctxManager.Context);
        }

        /// <summary>
        /// Devices whose last scan is older than the cutoff are queued with Rescan priority.
        /// </summary>
        public void QueueExpiredDevices(int recognitionRescanFrequencyInDays)
        {
            using var ctxManager = new ContextManager(contextFactory: _dbContextFactory);

            ctxManager.DisableChangeDetection();

            // The cutoff is the current UTC time minus the given number of days; for example 30
            // gives the UTC moment 30 days ago. A zero value makes the cutoff now, and a negative
            // value pushes it into the future.
            var rescanDateTimeLimit = _dateTimeService.GetUtcDateTime().AddDays(-recognitionRescanFrequencyInDays);

            var macAddresses = _systemRecognitionQueueRepository.GetMacAddressesWithoutRecentScan(rescanDateTimeLimit, ctxManager.Context);

            QueueDevices(macAddresses, RecognitionQueuePriority.Rescan, ctxManager.Context);
        }

        /// <summary>
        /// Returns false for a null, empty or whitespace MAC, or when a queue row with that exact
        /// MAC already exists; otherwise adds one row and saves at once.
        /// </summary>
        public bool TryEnqueueDevice(string mac, RecognitionQueuePriority priority, IDbContext context)
        {
            // Passing the caller's context lets this insert share the caller's unit of work
            // instead of opening a new one.
            using var ctxManager = new ContextManager(contextFactory: _dbContextFactory, context: context);

            if (string.IsNullOrWhiteSpace(mac) || DeviceAlreadyInQueue(mac, ctxManager.Context))
            {
                return false;
            }

            QueueDevice(mac, priority, ctxManager.Context);

            // Saves immediately, unlike the batch path, so the row is visible to the next
            // DeviceAlreadyInQueue check.
            ctxManager.Context.SaveChanges();

            return true;
        }

        private void QueueDevices(IReadOnlyCollection<string> macAddresses, RecognitionQueuePriority priority, IDbContext context)
        {
            // An empty address list logs nothing and performs no save.
            if (macAddresses.Count > 0)
            {
                Logging.LogSection(LogSection.RecognitionQueueManager, LogLevel.Info, $"Queueing up {macAddresses.Count} devices with priority {priority}");

                QueueDevicesInternal(macAddresses, priority, context);

                Logging.LogSection(LogSection.RecognitionQueueManager, LogLevel.Info, $"Queued up {macAddresses.Count} devices with priority {priority}");
            }
        }

        /// <summary>
        /// All rows are added without saving, then committed with one SaveChanges, so a batch of
        /// 500 addresses costs one save rather than 500.
        /// </summary>
        private void QueueDevicesInternal(IReadOnlyCollection<string> macAddresses, RecognitionQueuePriority priority, IDbContext context)
        {
            foreach (var mac in macAddresses)
            {
                QueueDevice(mac, priority, context);
            }

            context.SaveChanges();
        }

        private void QueueDevice(string mac, RecognitionQueuePriority priority, IDbContext context)
        {
            _systemRecognitionQueueRepository.AddNoSave(new SystemRecognitionQueue { MacAddress = mac, Priority = (int)priority, DateAdded = _dateTimeService.GetDatabaseDateTime() }, context);
        }

        /// <summary>
        /// The match is an exact string comparison on MacAddress through the repository's Any; how
        /// case is compared depends on the database.
        /// </summary>
        private bool DeviceAlreadyInQueue(string mac, IDbContext context)
        {
            return _systemRecognitionQueueRepository.Any(qe => qe.MacAddress == mac, context);
        }
    }
}
