/*
 * Handles add, update and delete messages for Azure scanning targets by preparing the incoming DTO
 * and the rows tied to it, then handing the DTO to the shared scanning-target base handler. Adds
 * append a subscription-type filter before the base insert. Updates resolve missing target and
 * schedule ids, save the schedule, delete the target's stored filters and reset the DTO's filter
 * ids before the base update. Deletes resolve the schedule id first and remove that schedule after
 * the base delete. Each handler catches any exception, logs it through LogHandleMessageError and
 * returns a result list instead of rethrowing, and every database step opens its own short-lived
 * context on the same connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Azure;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class AzureScanningTargetMessageHandler : ScanningTargetMessageHandler<AzureScanningTarget, AzureScanningTargetDto>
    {
        /// <summary>
        /// Used to save the schedule on update and to remove it by id after a delete.
        /// </summary>
        private readonly IScanScheduleRepository _scanScheduleRepository;
        /// <summary>
        /// Held through the generic base interface; only its RemoveBy is used here, to clear a
        /// target's stored filters before an update.
        /// </summary>
        private readonly IRepositoryBase<AzureScanningFilter> _azureScanningFilterRepository;

        public AzureScanningTargetMessageHandler(
            IAzureScanningTargetRepository repository,
            IAzureScanningFilterRepository azureScanningFilterRepository,
            IScanScheduleRepository scanScheduleRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Both extra repositories are required, so a null argument fails at construction
            // rather than on the first message.
            _scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
            _azureScanningFilterRepository = azureScanningFilterRepository ?? throw new ArgumentNullException(nameof(azureScanningFilterRepository));
        }

        /// <summary>
        /// Puts a new Subscription and adds a Subscription filter for the Subscription
        /// </summary>
        protected override List<LecMessageResult> HandleAdd(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
        {
            // On success the base result is returned directly, so this list only reaches the
            // caller after the catch has logged into it.
            var lecMessageResults = new List<LecMessageResult>();
            try
            {
                // The subscription filter is appended to the DTO's own Filters list before the
                // base insert, so it is passed to the base handler together with any filters the
                // message already carried.
                AddSubscriptionFilter(azureScanningTargetDto);
                return base.HandleAdd(azureScanningTargetDto, dbConnection);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the caller receives the logged result list
                // instead.
                LogHandleMessageError(OnPremToLecMessageAction.Add,
                    azureScanningTargetDto.CloudId, azureScanningTargetDto.OnPremId?.ToString(),
                    lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }

        protected override List<LecMessageResult> HandleDelete(AzureScanningTargetDto azureScanningTargetDto,
            IDbConnection dbConnection)
        {
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                var scheduleId = azureScanningTargetDto.ScheduleId;

                // The schedule id is resolved before the base delete because FindScheduleId reads
                // it from the stored target record; if it cannot be found, FindScheduleId throws
                // and nothing is deleted.
                if (scheduleId == 0) scheduleId = FindScheduleId(dbConnection, azureScanningTargetDto.ScanningTargetId, azureScanningTargetDto.CloudId);

                // These results are held back until the schedule removal below succeeds; if that
                // removal throws, the returned list carries only the logged error and not these
                // results.
                var collection = base.HandleDelete(azureScanningTargetDto, dbConnection);

                using (var context = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
                {
                    // Runs in its own context after the target delete; the id is never 0 here
                    // because FindScheduleId throws rather than return 0.
                    _scanScheduleRepository.RemoveBy(ss => ss.Id == scheduleId, context);
                }

                lecMessageResults.AddRange(collection);
            }
            catch (Exception ex)
            {
                LogHandleMessageError(OnPremToLecMessageAction.Delete,
                    azureScanningTargetDto.CloudId, azureScanningTargetDto.OnPremId?.ToString(),
                    lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }

        protected override List<LecMessageResult> HandleUpdate(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
        {
            var lecMessageResults = new List<LecMessageResult>();
            try
            {
                /*If we do not have a ScanningTargetId yet find the object based on the cloud id*/
                if (azureScanningTargetDto.ScanningTargetId == 0)
                {
                    // Without a target id the cloud id is the only lookup key, so a blank one is
                    // rejected up front.
                    if (string.IsNullOrWhiteSpace(azureScanningTargetDto.CloudId))
                    {
                        throw new Exception($"{TypeName} can not be called without a valid ScanningTargetId, SubscriptionId or Name Supplied.");
                    }

                    using (var findContext = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
                    {
                        // Reads without tracking and takes the first match on cloud id; when
                        // nothing matches, both ids fall back to 0 and the check below throws.
                        var azureScanningTarget = Repository.GetAllAsNoTracking(findContext)
                            .FirstOrDefault(t => t.CloudId == azureScanningTargetDto.CloudId);

                        azureScanningTargetDto.ScanningTargetId = azureScanningTarget?.Id ?? 0;
                        azureScanningTargetDto.ScheduleId = azureScanningTarget?.ScheduleId ?? 0;

                        // ScanSchedule may be null here, so its id is only set when present; the
                        // DTO and its schedule then point at the same schedule row.
                        if (azureScanningTargetDto.ScanSchedule != null)
                        {
                            azureScanningTargetDto.ScanSchedule.Id = azureScanningTarget?.ScheduleId ?? 0;
                        }
                    }
                }

                if (azureScanningTargetDto.ScanningTargetId == 0) throw new Exception($"{TypeName} can not be called without a valid AzureScanningTargetId. SubscriptionId: [{azureScanningTargetDto.SubscriptionId}]");

                //Set the scanning target id
                foreach (var azureScanningFilter in azureScanningTargetDto.Filters)
                {
                    // Every filter, including those sent in the message, is pointed at the
                    // resolved target; for example, a target found with id 42 gives all filters
                    // ScanningTargetId 42.
                    azureScanningFilter.ScanningTargetId = azureScanningTargetDto.ScanningTargetId;
                }

                //If there is no schedule id, find it
                if (azureScanningTargetDto.ScheduleId == 0)
                {
                    // Reached when the target came by id without a schedule id, or was found by
                    // cloud id with a stored schedule id of 0; FindScheduleId throws rather than
                    // return 0.
                    var scheduleId = FindScheduleId(dbConnection, azureScanningTargetDto.ScanningTargetId, azureScanningTargetDto.CloudId);
                    azureScanningTargetDto.ScheduleId = scheduleId;

                    if (azureScanningTargetDto.ScanSchedule != null)
                    {
                        azureScanningTargetDto.ScanSchedule.Id = scheduleId;
                    }
                }

                if (azureScanningTargetDto.ScheduleId == 0) throw new Exception($"{TypeName} can not be called without a valid Schedule. SubscriptionId: [{azureScanningTargetDto.SubscriptionId}]");

                //Update the scanschedule and remove filters
                using (var updateWithEx = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
                {
                    // Schedule save, filter removal and id reset share one context, so the stored
                    // filters are cleared before the base update writes the DTO's filters back.
                    _scanScheduleRepository.UpdateAndSave(azureScanningTargetDto.ScanSchedule, updateWithEx);
                    _azureScanningFilterRepository.RemoveBy(f => f.ScanningTargetId == azureScanningTargetDto.ScanningTargetId, updateWithEx);
                    // With the stored rows just removed, resetting ids to 0 makes every filter
                    // look new to the base update; for example, stored filters 7 and 8 are deleted
                    // and sent on again with id 0.
                    azureScanningTargetDto.Filters.ForEach(f => f.Id = 0);
                }

                lecMessageResults.AddRange(base.HandleUpdate(azureScanningTargetDto, dbConnection));
            }
            catch (Exception ex)
            {
                LogHandleMessageError(OnPremToLecMessageAction.Update,
                    azureScanningTargetDto.CloudId, azureScanningTargetDto.OnPremId?.ToString(),
                    lecMessageResults, TypeName, false, ex);
            }
            return lecMessageResults;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Flags the Azure scanning-target settings trigger through the system update
            // repository, inside the context the base handler supplies.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AzureScanningTargetSettingsTriggerInformation);
        }

        protected override AzureScanningTarget MapToDomainObject(AzureScanningTargetDto dtoObject)
        {
            // SubscriptionId becomes the target's Name, ScanningTargetId becomes Id, and the
            // filter list is handed over as FiltersAsObject.
            var azureScanningTarget = new AzureScanningTarget
            {
                ServerName = dtoObject.ServerName,
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                Id = dtoObject.ScanningTargetId,
                ScanSchedule = dtoObject.ScanSchedule,
                Name = dtoObject.SubscriptionId,
                LastUpdate = dtoObject.LastUpdate,
                FiltersAsObject = dtoObject.Filters,
                ScheduleId = dtoObject.ScheduleId
            };

            return azureScanningTarget;
        }

        #region PrivateMethods

        /// <summary>
        /// Adds a subscription filter for the subscription
        /// </summary>
        /// <param name="azureScanningTargetDto"></param>
        private static void AddSubscriptionFilter(AzureScanningTargetDto azureScanningTargetDto)
        {
            // A null DTO leaves nothing to add a filter to, so the method returns without change.
            if (azureScanningTargetDto == null) return;

            // The new filter takes its target id from the first existing filter if there is one,
            // else from the DTO; for example, filters already on target 5 give it 5, while a DTO
            // with no filters and no target id gives it 0.
            var subscriptionFilter = new AzureScanningFilter
            {
                Filter = azureScanningTargetDto.SubscriptionId,
                Type = AzureFilterType.Subscription,
                ScanningTargetId = azureScanningTargetDto.Filters.Any()
                    ? azureScanningTargetDto.Filters.First().ScanningTargetId
                    : azureScanningTargetDto.ScanningTargetId
            };

            azureScanningTargetDto.Filters.Add(subscriptionFilter);
        }

        /// <summary>
        /// Returns the schedule id for a cloud target.
        /// </summary>
        /// <param name="dbConnection">The database connection to be used.</param>
        /// <param name="scanningTargetId">The on premises id of the Azure Scanning Target</param>
        /// <param name="cloudId">The cloud id of the Scanning target to find</param>
        /// <returns>The schedule id of the cloud target searched</returns>
        private int FindScheduleId(IDbConnection dbConnection, int scanningTargetId, string cloudId)
        {
            int scheduleId;
            using (var context = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
            {
                // A non-zero target id wins and is looked up by primary key; only an id of 0 falls
                // back to the first no-tracking match on cloud id.
                if (scanningTargetId != 0)
                {
                    var findAzureScanningTarget = Repository.FindById(scanningTargetId, context);
                    scheduleId = findAzureScanningTarget?.ScheduleId ?? 0;
                }
                else
                {
                    var foundAzureScanningTarget = Repository.GetAllAsNoTracking(context)
                        .FirstOrDefault(t => t.CloudId == cloudId);

                    scheduleId = foundAzureScanningTarget?.ScheduleId ?? 0;
                }
            }

            // A missing target and a target without a schedule both yield 0, and either case
            // throws naming the key that was searched, so callers never receive 0.
            if (scheduleId == 0)
            {
                var searchedValue = scanningTargetId != 0
                    ? $"ScanningTargetId: [{scanningTargetId}]"
                    : $"CloudId: [{cloudId}]";

                throw new Exception($"{nameof(FindScheduleId)} can not be called without a valid {TypeName}. [{searchedValue}]");
            }

            return scheduleId;
        }

        #endregion
    }
}
