/*
 * Handles Intune scanning-target messages by extending the generic scanning-target handler with
 * scan-schedule upkeep. On update, a missing schedule id is filled in from the stored target, the
 * schedule is saved through its own repository, and then the base update runs. On delete, the
 * schedule id is found first, the base delete runs, and the schedule row is removed afterwards.
 * Exceptions in either path are caught and returned as a result entry instead of being thrown.
 */
using PrineMex.Domain.Lec.Enums;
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
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class IntuneScanningTargetMessageHandler : ScanningTargetMessageHandler<IntuneScanningTarget, IntuneScanningTargetDto>
    {
        /// <summary>
        /// Repository for the schedule rows that Intune targets point to; the target itself goes
        /// through the inherited Repository.
        /// </summary>
        private readonly IScanScheduleRepository _scanScheduleRepository;

        public IntuneScanningTargetMessageHandler(IIntuneScanningTargetRepository repository, IScanScheduleRepository scanScheduleRepository
            , IDbContextFactory dbContextFactory
            , ISystemUpdateRepository systemUpdateRepository
            , IAssetJournalRepository assetJournalRepository
            , IDateTimeService dateTimeService
            , ICloudConfigurationRepository cloudConfigurationRepository
            , IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        protected override List<LecMessageResult> HandleUpdate(IntuneScanningTargetDto param, IDbConnection dbConnection)
        {
            var returnMessages = new List<LecMessageResult>();
            try
            {
                // A ScheduleId of 0 means the message did not carry one. Both the dto and its
                // ScanSchedule get the resolved id, so the schedule save below and the later
                // mapped target use the same id.
                if (param.ScheduleId == 0)
                {
                    var scheduleId = ResolveScheduleIdFromScanningTarget(dbConnection, param.ScanningTargetId, param.CloudId);
                    param.ScheduleId = scheduleId;
                    param.ScanSchedule.Id = scheduleId;
                }

                // The schedule is saved in its own context before base.HandleUpdate. If this save
                // throws, the base update never runs and the caller gets only the single error
                // result.
                using (var context = DbContextFactory.Create(dbConnection, 45))
                    _scanScheduleRepository.UpdateAndSave(param.ScanSchedule, context);

                return base.HandleUpdate(param, dbConnection);
            }

            catch (Exception ex)
            {
                // The error is reported with the Update action, the cloud id and the on-prem id as
                // text, which is null when OnPremId is null.
                returnMessages.AddResult(OnPremToLecMessageAction.Update, ex, param.CloudId, param.OnPremId?.ToString(), TypeName);
            }
            return returnMessages;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IntuneScanningTarget);
        }

        /// <summary>
        /// Copies the shared target fields plus ScheduleId, ScanSchedule and LastUpdate.
        /// ScanningTargetId becomes the domain Id.
        /// </summary>
        protected override IntuneScanningTarget MapToDomainObject(IntuneScanningTargetDto dtoObject)
        {
            var scanningTarget = new IntuneScanningTarget
            {
                ServerName = dtoObject.ServerName,
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                Id = dtoObject.ScanningTargetId,
                ScheduleId = dtoObject.ScheduleId,
                ScanSchedule = dtoObject.ScanSchedule,
                LastUpdate = dtoObject.LastUpdate
            };

            return scanningTarget;
        }

        protected override List<LecMessageResult> HandleDelete(IntuneScanningTargetDto param, IDbConnection dbConnection)
        {
            var returnMessages = new List<LecMessageResult>();
            try
            {
                // The schedule id is resolved before base.HandleDelete runs, because the lookup
                // reads the stored target and must see it before the delete is handled.
                var scheduleId = param.ScheduleId;
                if (scheduleId == 0)
                {
                    scheduleId = ResolveScheduleIdFromScanningTarget(dbConnection, param.ScanningTargetId, param.CloudId);
                }

                // returnMessages now holds the base results. If the schedule removal below throws,
                // the catch appends its error to those results rather than to an empty list.
                returnMessages = base.HandleDelete(param, dbConnection);

                // Removes the schedule row with the resolved id, in a separate context, after the
                // target has been handled.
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
        /// Finds the schedule id of a stored target. When scanningTargetId is non-zero it looks the
        /// target up by that id; otherwise it takes the first target whose CloudId matches, read
        /// without tracking.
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

            // Zero covers both a target that was not found and a target stored with ScheduleId 0.
            // For example, id 0 and cloud id "abc" throw with "CloudId: abc" in the message, and
            // the callers' catch blocks turn that into a result.
            if (scheduleId == 0)
            {
                var idOrCloudId = scanningTargetId != 0 ? $"Id: {scanningTargetId}" : $"CloudId: {cloudId}";
                throw new Exception("[" + TypeName + "] was unable to find a scanningTarget with " + idOrCloudId);
            }

            return scheduleId;
        }
    }
}
