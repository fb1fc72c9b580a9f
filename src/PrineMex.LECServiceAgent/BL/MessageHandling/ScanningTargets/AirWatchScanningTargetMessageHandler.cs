/*
 * Handles update and delete messages for AirWatch scanning targets on top of the shared
 * scanning-target handler base, keeping each target's scan schedule in step with the target. A
 * schedule id missing from the incoming DTO is resolved from the stored target, by target id or
 * else by cloud id. Updates save the schedule first and then hand off to the base update, while
 * deletes run the base delete first and then remove the schedule. An exception in these steps
 * becomes an error result in the returned list instead of propagating.
 */
using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class AirWatchScanningTargetMessageHandler : ScanningTargetMessageHandler<AirWatchScanningTarget, AirWatchScanningTargetDto>
    {
        private readonly IScanScheduleRepository _scanScheduleRepository;

        public AirWatchScanningTargetMessageHandler(
            IAirWatchScanningTargetRepository repository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IScanScheduleRepository scanScheduleRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Only this dependency is null-checked here; the others go straight to the base
            // constructor.
            _scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the AirWatch scanning target list entry through UpdateCacheItems, using the
            // caller's context.
            SystemUpdateRepository.UpdateCacheItems(context, new [] { SystemUpdate.AirWatchScanningTargetList });
        }       

        protected override AirWatchScanningTarget MapToDomainObject(AirWatchScanningTargetDto dtoObject)
        {
            // The DTO's ScanningTargetId becomes the domain Id; ScheduleId and ScanSchedule are
            // taken as they stand on the DTO.
            return new AirWatchScanningTarget()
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
                ScheduleId = dtoObject.ScheduleId
            };
        }

        protected override List<LecMessageResult> HandleUpdate(AirWatchScanningTargetDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            try
            {
                // A ScheduleId of 0 means the message carried none, so it is looked up and written
                // into both the DTO and its ScanSchedule, so that the schedule saved below carries
                // the stored id. A null ScanSchedule throws here and is caught below.
                if (param.ScheduleId == default)
                {
                    var id = GetScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);
                    param.ScheduleId = id;
                    param.ScanSchedule.Id = id;
                }

                // The schedule is saved in its own context, which is disposed before the base
                // update runs.
                using (var context = DbContextFactory.Create(dbConnection, (int)SchedulerProviderDbContextEnum.LecMessageHandler))
                {
                    _scanScheduleRepository.UpdateAndSave(param.ScanSchedule, context);
                }

                // On success the base result list is returned and the local list is discarded.
                return base.HandleUpdate(param, dbConnection);
            }
            catch (Exception exception)
            {
                AddErrorResultAndLog(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId?.ToString(), result, TypeName, exception: exception);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleDelete(AirWatchScanningTargetDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            try
            {
                // The id is resolved before the base delete, because the lookup reads the target
                // row that the delete removes.
                var scheduleId = param.ScheduleId;
                if (scheduleId == default)
                {
                    scheduleId = GetScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);
                }

                // result now holds the base outcome, so an error from the schedule removal below
                // is appended after the base results.
                result = base.HandleDelete(param, dbConnection);

                using (var context = DbContextFactory.Create(dbConnection, (int)SchedulerProviderDbContextEnum.AirWatchScanningTargetMessageHandler))
                {
                    _scanScheduleRepository.RemoveBy(s => s.Id == scheduleId, context);
                }

                return result;
            }
            catch (Exception exception)
            {
                AddErrorResultAndLog(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId?.ToString(), result, TypeName, exception: exception);
            }

            return result;
        }

        /// <summary>
        /// Resolves a target's schedule id. An id of 0 takes the first untracked target whose
        /// CloudId matches, and any other id uses FindById. A missing target or a ScheduleId of 0
        /// both yield 0, which throws. For example, id 0 with cloudId "abc" and no match throws
        /// naming CloudId 'abc', while id 7 whose target has ScheduleId 12 returns 12.
        /// </summary>
        private int GetScheduleId(IDbConnection dbConnection, int id, string cloudId)
        {
            using (var context = DbContextFactory.Create(dbConnection, (int)SchedulerProviderDbContextEnum.AirWatchScanningTargetSchedule))
            {
                var scheduleId = (id == default ? Repository.GetAllAsNoTracking(context).FirstOrDefault(x => x.CloudId == cloudId) : Repository.FindById(id, context))?.ScheduleId ?? default(int);

                if (scheduleId == default)
                {
                    var errorSearch = id != default ? $"Id '{id}'" : $"CloudId '{cloudId}'";
                    throw new Exception($"{TypeName}.HandleDelete() >> Missing ScheduleId on ScanningTarget with {errorSearch}");
                }

                return scheduleId;
            }
        }
    }
}
