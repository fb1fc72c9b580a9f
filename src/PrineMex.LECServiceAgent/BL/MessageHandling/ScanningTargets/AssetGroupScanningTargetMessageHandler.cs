/*
 * Handles messages for asset group scanning targets by supplying the two hooks the shared
 * scanning-target handler base needs: which cache entry to mark, and how to turn the incoming DTO
 * into an AssetTypeScanningTarget. Unlike the AirWatch and AWS region handlers, it keeps no
 * schedule repository and overrides neither update nor delete, so no schedule id is resolved or
 * removed here.
 */
using System;
using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Domain.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class AssetGroupScanningTargetMessageHandler : ScanningTargetMessageHandler<AssetTypeScanningTarget, AssetGroupScanningTargetDto>
    {        
        public AssetGroupScanningTargetMessageHandler(
            IAssetGroupScanningTargetRepository repository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the asset type scanning target list, which matches the domain type this
            // handler produces rather than the asset group name.
            SystemUpdateRepository.UpdateCacheItems(context, new [] { SystemUpdate.AssetTypeScanningTargetList });
        }       

        protected override AssetTypeScanningTarget MapToDomainObject(AssetGroupScanningTargetDto dtoObject)
        {
            // ScanningTargetId becomes Id and Dns becomes DNS. No ScheduleId is copied, only the
            // ScanSchedule object.
            return new AssetTypeScanningTarget()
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
        }
    }
}
