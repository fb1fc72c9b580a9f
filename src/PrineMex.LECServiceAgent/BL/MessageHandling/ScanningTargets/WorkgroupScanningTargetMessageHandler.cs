/*
 * Handles add, update and delete messages for workgroup scanning targets by filling in a missing
 * target id and then delegating to the generic scanning-target handler base class. Each override
 * replaces a zero ScanningTargetId with AsWorkgroupsId on the incoming DTO before calling the
 * matching base method. If that call throws, the exception is logged as a failed result under the
 * target id and the local result list is returned instead. InvalidateCache marks the
 * WorkgroupScanningTarget cache item through the system update repository. MapToDomainObject
 * copies the DTO onto a new entity and uses ScanningTargetId as its Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class WorkgroupScanningTargetMessageHandler :
        ScanningTargetMessageHandler<WorkgroupScanningTarget, WorkgroupScanningTargetDto>
    {
        /// <summary>
        /// Holds no state of its own; every dependency, including the workgroup repository, goes
        /// straight to the base constructor.
        /// </summary>
        public WorkgroupScanningTargetMessageHandler(IWorkgroupScanningTargetRepository repository,
            IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        #region Messages

        // Workgroups without a scanning target id take their id from AsWorkgroupsId
        protected override List<LecMessageResult> HandleAdd(WorkgroupScanningTargetDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            try
            {
                // This changes the caller's DTO in place, so the fallback id is seen by the base
                // handler, by MapToDomainObject and by the error log below. If AsWorkgroupsId is
                // also 0, the id stays 0.
                if (param.ScanningTargetId == 0)
                {
                    param.ScanningTargetId = param.AsWorkgroupsId;
                }

                // On success the base handler's list is returned as is; the local result list is
                // only filled on the exception path.
                return base.HandleAdd(param, dbConnection);
            }
            catch (Exception e)
            {
                // The failure is logged against the id after the fallback, with a false success
                // flag and the exception. The same result list passed here is the one returned.
                LogMessage(OnPremToLecMessageAction.AssetAdded, param.CloudId, param.ScanningTargetId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleUpdate(WorkgroupScanningTargetDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            try
            {
                // Same fallback as in HandleAdd, so an update finds the entity under the id it was
                // added with.
                if (param.ScanningTargetId == 0)
                {
                    param.ScanningTargetId = param.AsWorkgroupsId;
                }

                return base.HandleUpdate(param, dbConnection);
            }
            catch (Exception e)
            {
                LogMessage(OnPremToLecMessageAction.AssetUpdated, param.CloudId, param.ScanningTargetId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        protected override List<LecMessageResult> HandleDelete(WorkgroupScanningTargetDto param, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            try
            {
                // Same fallback again, so a delete targets the id that add and update used.
                if (param.ScanningTargetId == 0)
                {
                    param.ScanningTargetId = param.AsWorkgroupsId;
                }

                return base.HandleDelete(param, dbConnection);
            }
            catch (Exception e)
            {
                LogMessage(OnPremToLecMessageAction.AssetDeleted, param.CloudId, param.ScanningTargetId.ToString(), result, TypeName, false, e, null);
            }

            return result;
        }

        /// <summary>
        /// Only the WorkgroupScanningTarget cache item is marked, through the context the base
        /// handler passes in.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WorkgroupScanningTarget);
        }

        #endregion

        #region Mapper methods

        /// <summary>
        /// Id comes from ScanningTargetId, which the handlers above have already defaulted to
        /// AsWorkgroupsId when it was 0. Entity members not set here keep their defaults.
        /// </summary>
        protected override WorkgroupScanningTarget MapToDomainObject(WorkgroupScanningTargetDto dtoObject)
        {
            var workgroupScanningTarget = new WorkgroupScanningTarget();
            workgroupScanningTarget.ServerName = dtoObject.ServerName;
            workgroupScanningTarget.Enabled = dtoObject.Enabled;
            workgroupScanningTarget.ScanNow = dtoObject.ScanNow;
            workgroupScanningTarget.LastScanned = dtoObject.LastScanned;
            workgroupScanningTarget.Description = dtoObject.Description;
            workgroupScanningTarget.ErrorText = dtoObject.ErrorText;
            workgroupScanningTarget.CloudId = dtoObject.CloudId;
            workgroupScanningTarget.ScanSchedule = dtoObject.ScanSchedule;
            workgroupScanningTarget.Id = dtoObject.ScanningTargetId;
            workgroupScanningTarget.Workgroup = dtoObject.Workgroup;

            return workgroupScanningTarget;
        }

        #endregion
    }
}
