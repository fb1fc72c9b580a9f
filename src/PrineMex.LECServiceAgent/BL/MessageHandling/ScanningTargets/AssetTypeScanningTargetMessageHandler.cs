/*
 * Fits asset-type records into the generic scanning-target handler through two overrides: a
 * field-by-field copy from the incoming DTO to the domain object, and a call that marks a cached
 * list as changed. The base class decides when each override is called. The copy matches the
 * asset-group handler's mapping field for field, so a field added to one record type has to be
 * added to both to keep them alike.
 */
using System;
using EntityFramework.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    /// <summary>
    /// Handles cloud messages for asset-type scanning targets using the base update and delete with
    /// no schedule handling.
    /// </summary>
    public class AssetTypeScanningTargetMessageHandler : ScanningTargetMessageHandler<AssetTypeScanningTarget, AssetTypeScanningTargetDto>
    {
        /// <summary>
        /// Takes no scan schedule repository, since nothing here reads or writes schedules; every
        /// dependency is passed straight to the base class.
        /// </summary>
        public AssetTypeScanningTargetMessageHandler(
            IAssetTypeScanningTargetRepository repository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        /// <summary>
        /// Uses the same cache item as the asset-group handler because both write
        /// AssetTypeScanningTarget records.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            // The caller's context is passed on rather than a new one being created, so the cache
            // mark goes through that same context.
            SystemUpdateRepository.UpdateCacheItems(context, new [] { SystemUpdate.AssetTypeScanningTargetList });
        }       

        /// <summary>
        /// ScheduleId is not copied here, so it keeps its default on the domain object.
        /// </summary>
        protected override AssetTypeScanningTarget MapToDomainObject(AssetTypeScanningTargetDto dtoObject)
        {
            // Id comes from ScanningTargetId and DNS from Dns. CloudId is copied alongside, so a
            // record whose ScanningTargetId is 0 still carries its cloud key.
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
