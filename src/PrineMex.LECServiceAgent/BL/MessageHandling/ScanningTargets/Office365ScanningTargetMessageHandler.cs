/*
 * Handles Office 365 scanning-target messages on top of the generic scanning-target handler and
 * keeps the linked scan schedule in step. Update resolves a missing schedule id from the stored
 * target, saves the schedule, then defers to the base update. Delete resolves the schedule id,
 * lets the base delete the target, then removes the schedule row. Any exception in these paths
 * becomes a result entry tagged with the action.
 */
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Enums;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class Office365ScanningTargetMessageHandler : ScanningTargetMessageHandler<Office365ScanningTarget, Office365ScanningTargetDto>
    {
        /// <summary>
        /// Repository for schedule rows. It is needed here because the inherited Repository only
        /// covers Office 365 targets.
        /// </summary>
        private readonly IScanScheduleRepository _scanScheduleRepository;

        public Office365ScanningTargetMessageHandler(IOffice365ScanningTargetRepository repository, IScanScheduleRepository scanScheduleRepository
            , IDbContextFactory dbContextFactory
            , ISystemUpdateRepository systemUpdateRepository
            , IAssetJournalRepository assetJournalRepository
            , IDateTimeService datetimeService
            , ICloudConfigurationRepository cloudConfigurationRepository
            , IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, datetimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        protected override List<LecMessageResult> HandleUpdate(Office365ScanningTargetDto param, IDbConnection dbConnection)
        {
            var returnMessages = new List<LecMessageResult>();
            try
            {
                // When the message carries no schedule id (0), the id is read from the stored
                // target. It is written to both the dto and its ScanSchedule so the save below
                // updates that schedule.
                if (param.ScheduleId == 0)
                {
                    var scheduleId = ResolveScheduleIdFromScanningTarget(dbConnection, param.ScanningTargetId, param.CloudId);
                    param.ScheduleId = scheduleId;
                    param.ScanSchedule.Id = scheduleId;
                }

                // The schedule save comes first. A throw here skips base.HandleUpdate and returns
                // a list holding only the error entry.
                using (var context = DbContextFactory.Create(dbConnection, 45))
                    _scanScheduleRepository.UpdateAndSave(param.ScanSchedule, context);

                return base.HandleUpdate(param, dbConnection);
            }

            catch (Exception ex)
            {
                // Builds the Update error entry from the cloud id and the on-prem id as text.
                // OnPremId being null gives a null id string.
                returnMessages.AddResult(OnPremToLecMessageAction.Update, ex, param.CloudId, param.OnPremId?.ToString(), TypeName);
            }
            return returnMessages;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the Office365ScanningTarget cache items when the base handler invalidates the
            // cache.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Office365ScanningTarget);
        }

        /// <summary>
        /// Maps ScanningTargetId to Id and carries ScheduleId, ScanSchedule and LastUpdate along
        /// with the common target fields.
        /// </summary>
        protected override Office365ScanningTarget MapToDomainObject(Office365ScanningTargetDto dtoObject)
        {
            var scanningTarget = new Office365ScanningTarget
            {
                CloudId = dtoObject.CloudId,
                Description = dtoObject.Description,
                Enabled = dtoObject.Enabled,
                ErrorText = dtoObject.ErrorText,
                Id = dtoObject.ScanningTargetId,
                LastScanned = dtoObject.LastScanned,
                ServerName = dtoObject.ServerName,
                ScanNow = dtoObject.ScanNow,
                ScanSchedule = dtoObject.ScanSchedule,
                ScheduleId = dtoObject.ScheduleId,
                LastUpdate = dtoObject.LastUpdate
            };

            return scanningTarget;
        }

        protected override List<LecMessageResult> HandleDelete(Office365ScanningTargetDto param, IDbConnection dbConnection)
        {
            var returnMessages = new List<LecMessageResult>();
            try
            {
                // Starts from the message's schedule id and falls back to the stored target only
                // when it is 0. This has to happen before the base delete handles the target.
                var scheduleId = param.ScheduleId;
                if (scheduleId == 0)
                {
                    scheduleId = ResolveScheduleIdFromScanningTarget(dbConnection, param.ScanningTargetId, param.CloudId);
                }

                // Keeps the base results in returnMessages, so a later failure in the schedule
                // removal is appended to them by the catch.
                returnMessages = base.HandleDelete(param, dbConnection);

                // Deletes the schedule matching the resolved id in a fresh context once the target
                // has been handled.
                using (var context = DbContextFactory.Create(dbConnection, 103))
                    _scanScheduleRepository.RemoveBy(s => s.Id == scheduleId, context);

                return returnMessages;
            }

            catch (Exception ex)
            {
                returnMessages.AddResult(OnPremToLecMessageAction.Delete, ex, param.CloudId, param.OnPremId?.ToString(), TypeName);
            }
            return returnMessages;
        }

        /// <summary>
        /// Looks up the target by id when scanningTargetId is non-zero, otherwise takes the first
        /// target with the given CloudId, read without tracking, and returns its ScheduleId.
        /// </summary>
        private int ResolveScheduleIdFromScanningTarget(IDbConnection dbConnection, int scanningTargetId, string cloudId)
        {
            int scheduleId;
            using (var context = DbContextFactory.Create(dbConnection, 122))
            {
                scheduleId = scanningTargetId != 0
                    ? Repository.FindById(scanningTargetId, context)?.ScheduleId ?? 0
                    : Repository.GetAllAsNoTracking(context).FirstOrDefault(scanningTarget => scanningTarget.CloudId == cloudId)?.ScheduleId ?? 0;
            }

            // A missing target and a target with ScheduleId 0 both end here. With id 7, for
            // instance, the message reads "[TypeName] was unable to find a scanningTarget with Id:
            // 7".
            if (scheduleId == 0)
            {
                var idOrCloudId = scanningTargetId != 0 ? $"Id: {scanningTargetId}" : $"CloudId: {cloudId}";
                throw new Exception("[" + TypeName + "] was unable to find a scanningTarget with " + idOrCloudId);
            }

            return scheduleId;
        }
    }
}
