/*
 * Handles update and delete messages for ChromeOS scanning targets by keeping each target's scan
 * schedule in step with the target, then deferring to the shared scanning-target base handler.
 * Updates fill in a missing schedule id and save the schedule in its own context before the base
 * update. Deletes resolve the schedule id first, run the base delete, and then remove the schedule
 * by that id. Failures are caught, logged through LogHandleMessageError and returned as a result
 * list rather than thrown.
 */
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class ChromeOsScanningTargetMessageHandler : ScanningTargetMessageHandler<ChromeOsScanningTarget, ChromeOsScanningTargetDto>
    {
        /// <summary>
        /// Used to save a target's schedule on update and to remove it by id after a delete.
        /// </summary>
        private readonly IScanScheduleRepository _scanScheduleRepository;

        public ChromeOsScanningTargetMessageHandler(
            IChromeOsScanningTargetRepository repository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IScanScheduleRepository scanScheduleRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(
            repository,
            dbContextFactory,
            systemUpdateRepository,
            assetJournalRepository, 
            dateTimeService,
            cloudConfigurationRepository, jobExecutorFactory
        )
        {
            // A null repository fails at construction rather than on the first message.
            _scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Flags the ChromeOS scanning-target settings trigger, inside the context the base
            // handler supplies.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.ChromeOsScanningTargetSettingsTriggerInformation);
        }

        protected override ChromeOsScanningTarget MapToDomainObject(ChromeOsScanningTargetDto dtoObject)
        {
            // The DTO's ScanningTargetId becomes Id; unlike the Azure mapping, no Name or filter
            // list is carried over.
            var scannigTarget = new ChromeOsScanningTarget
            {
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                Id = dtoObject.ScanningTargetId,
                ScheduleId = dtoObject.ScheduleId,
                ScanSchedule = dtoObject.ScanSchedule,
                ServerName = dtoObject.ServerName,
                LastUpdate = dtoObject.LastUpdate,
            };

            return scannigTarget;
        }

        protected override List<LecMessageResult> HandleUpdate(ChromeOsScanningTargetDto param, IDbConnection dbConnection)
        {
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                //If no schedule id, find it
                if (param.ScheduleId == 0) {
                    // A missing schedule id is looked up from the stored target and copied onto
                    // the schedule itself, so the save below addresses the existing row;
                    // FindScheduleId throws instead of returning 0.
                    var scheduleId = FindScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);
                    param.ScheduleId = scheduleId;
                    param.ScanSchedule.Id = scheduleId;
                }

                //Write the scan target schedule
                using (var updateWithEx = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
                {
                    // Committed in its own context before the base update runs.
                    _scanScheduleRepository.UpdateAndSave(param.ScanSchedule, updateWithEx);
                }

                // On success the base update's results are returned as they are; the local list is
                // only used when an exception is logged.
                return base.HandleUpdate(param, dbConnection);
            }
            catch (Exception ex)
            {
                LogHandleMessageError(OnPremToLecMessageAction.Update,
                    param.CloudId, param.OnPremId?.ToString(),
                    lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }

        protected override List<LecMessageResult> HandleDelete(ChromeOsScanningTargetDto param, IDbConnection dbConnection)
        {
            var lecMessageResults = new List<LecMessageResult>();

            try
            {
                var scheduleId = param.ScheduleId;

                // Resolved before the base delete, since FindScheduleId reads it from the stored
                // target record; if it throws, nothing is deleted.
                if (scheduleId == 0) scheduleId = FindScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);

                // The local list is replaced by the base results, so if the schedule removal below
                // throws, the catch logs into the list that already holds them.
                lecMessageResults = base.HandleDelete(param, dbConnection);

                using (var context = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
                {
                    // The id is never 0 here, because FindScheduleId throws rather than return 0.
                    _scanScheduleRepository.RemoveBy(ss => ss.Id == scheduleId, context);
                }

                return lecMessageResults;
            }
            catch (Exception ex)
            {
                LogHandleMessageError(OnPremToLecMessageAction.Delete,
                    param.CloudId, param.OnPremId?.ToString(),
                    lecMessageResults, TypeName, false, ex);
            }

            return lecMessageResults;
        }

        #region PrivateMethods

        /// <summary>
        /// Returns the schedule id for a cloud target.
        /// </summary>
        /// <param name="dbConnection">The database connection to be used.</param>
        /// <param name="scanningTargetId">The on premises id of the ChromeOs Scanning Target</param>
        /// <param name="cloudId">The cloud id of the Scanning target to find</param>
        /// <returns>The schedule id of the cloud target searched</returns>
        private int FindScheduleId(IDbConnection dbConnection, int scanningTargetId, string cloudId)
        {
            int scheduleId;
            using (var context = DbContextFactory.Create(dbConnection, LocalCallElement, NAMESPACE))
            {
                // Looks up by primary key when an id is given, otherwise takes the first
                // no-tracking match on cloud id; a missing target or schedule gives 0.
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

            // Throws instead of returning 0 and names whichever key was searched; for example, id
            // 0 with a cloud id yields a message containing CloudId and that value.
            if (scheduleId == 0)
            {
                var searchedValue = scanningTargetId != 0
                    ? $"ScanningTargetId: [{scanningTargetId}]"
                    : $"CloudId: [{cloudId}]";

                throw new Exception($"{nameof(FindScheduleId)} can not be called without a valid {TypeName}. [{searchedValue}]");
            }

            return scheduleId;
        }

        #endregion PrivateMethods
    }
}
