/*
 * Handles report scanning-target messages, stored as AssetTypeScanningTarget, by supplying the dto
 * mapping and the cache key to the generic scanning-target handler. Update and delete come
 * unchanged from the base class.
 */
using PrineMex.Domain.Enums;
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
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class ReportScanningTargetMessageHandler : ScanningTargetMessageHandler<AssetTypeScanningTarget, ReportScanningTargetDto>
    {
        public ReportScanningTargetMessageHandler(IReportScanningTargetRepository repository
            , IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository
            , IAssetJournalRepository assetJournalRepository
            , IDateTimeService dateTimeService
            , ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        { }

        /// <summary>
        /// Marks the Report cache items when the base handler invalidates the cache.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Report);
        }

        /// <summary>
        /// Copies the shared target fields plus the asset-type settings: Type, AssetType, the last
        /// asset-type scan, the asset group, Report, and Dns into the DNS property. ScheduleId and
        /// LastUpdate are not set, while ScanSchedule is passed through as is.
        /// </summary>
        protected override AssetTypeScanningTarget MapToDomainObject(ReportScanningTargetDto dtoObject)
        {
            var scanningTarget = new AssetTypeScanningTarget
            {
                ServerName = dtoObject.ServerName,
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                Description = dtoObject.Description,
                CloudId = dtoObject.CloudId,
                Id = dtoObject.ScanningTargetId,
                ScanSchedule = dtoObject.ScanSchedule,
                Type = dtoObject.Type,
                AssetType = dtoObject.AssetType,
                LastAssetTypescan = dtoObject.LastAssetTypescan,
                DNS = dtoObject.Dns,
                AssetGroupId = dtoObject.AssetGroupId,
                Report = dtoObject.Report,
                ErrorText = dtoObject.ErrorText,
                LastScanned = dtoObject.LastScanned
            };

            return scanningTarget;
        }
    }
}
