/*
 * Handles update and delete messages for AWS region scanning targets, pairing each target change
 * with a change to its scan schedule. A schedule id missing from the DTO is resolved from the
 * stored target, by target id or else by cloud id, and a lookup that finds none throws. Updates
 * save the schedule before handing off to the base update. Deletes run the base delete, then
 * remove the schedule, and only then copy the base results into the returned list. An exception in
 * these steps becomes an error result instead of propagating.
 */
using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class AwsRegionScanningTargetMessageHandler : ScanningTargetMessageHandler<AwsScanningRegion, AwsScanningRegionDto>
    {
        private readonly IScanScheduleRepository _scanScheduleRepository;

        public AwsRegionScanningTargetMessageHandler(
            IAwsScanningRegionRepository repository,
            IScanScheduleRepository scanScheduleRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Only this dependency is null-checked; the rest are passed to the base constructor.
            _scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        protected override List<LecMessageResult> HandleUpdate(AwsScanningRegionDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            try
            {
                // A ScheduleId of 0 means none was sent, so the stored one is written into both
                // the DTO and its ScanSchedule before the schedule is saved. A null ScanSchedule
                // throws here and ends in the catch.
                if (param.ScheduleId == default)
                {
                    var id = GetScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);
                    param.ScheduleId = id;
                    param.ScanSchedule.Id = id;
                }

                // The schedule is saved and its context disposed before the base update runs.
                using (var context = DbContextFactory.Create(dbConnection, (int)SchedulerProviderDbContextEnum.AwsRegionScanningTargetMessageHandler))
                {
                    _scanScheduleRepository.UpdateAndSave(param.ScanSchedule, context);
                }

                // On success the base list is returned as is, and the local list is used only if
                // something throws.
                return base.HandleUpdate(param, dbConnection);
            }
            catch (Exception exception)
            {
                AddErrorResultAndLog(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId?.ToString(), result, TypeName, exception: exception);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleDelete(AwsScanningRegionDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();

            try
            {
                // The id is resolved before the base delete, since the lookup reads the target row
                // that the delete removes.
                var scheduleId = param.ScheduleId;
                if (scheduleId == default)
                {
                    scheduleId = GetScheduleId(dbConnection, param.ScanningTargetId, param.CloudId);
                }

                // Base results are held aside and added only after the schedule removal succeeds.
                // If the removal throws, the returned list holds just the error result.
                var deleteResult = base.HandleDelete(param, dbConnection);

                using (var context = DbContextFactory.Create(dbConnection, (int)SchedulerProviderDbContextEnum.LecMessageHandler))
                {
                    _scanScheduleRepository.RemoveBy(s => s.Id == scheduleId, context);
                }

                result.AddRange(deleteResult);
            }
            catch (Exception exception)
            {
                AddErrorResultAndLog(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId?.ToString(), result, TypeName, exception: exception);
            }

            return result;
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the AWS scanning region list entry through UpdateCacheItems, using the
            // caller's context.
            SystemUpdateRepository.UpdateCacheItems(context, new [] { SystemUpdate.AwsScanningRegionList });
        }

        protected override AwsScanningRegion MapToDomainObject(AwsScanningRegionDto dtoObject)
        {
            // ScanningTargetId becomes the domain Id, and ScheduleId, ScanSchedule and RegionId
            // are copied as they stand.
            return new AwsScanningRegion()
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
                RegionId = dtoObject.RegionId
            };  
        }

        /// <summary>
        /// Resolves the schedule id in the same way as in the update and delete paths above. An id
        /// of 0 searches untracked targets by CloudId, and any other id uses FindById. No target,
        /// or a ScheduleId of 0, throws. For example, id 0 with cloudId "abc" and no match throws
        /// naming CloudId 'abc', while id 7 whose target has ScheduleId 12 returns 12.
        /// </summary>
        private int GetScheduleId(IDbConnection dbConnection, int id, string cloudId)
        {
            using (var context = DbContextFactory.Create(dbConnection, (int)SchedulerProviderDbContextEnum.AssetGroupScanningTargetMessageHandler))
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
