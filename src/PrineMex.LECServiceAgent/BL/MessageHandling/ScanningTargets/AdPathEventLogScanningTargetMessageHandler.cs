namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    using EntityFramework.Toolkit;

    using PrineMex.Domain.Enums;
    using PrineMex.Domain.ScanningTargets;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.ScanningTargets;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
    using PrineMex.Utilities;

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Handles the incoming Ad path event log scanning target messages and makes sure they are handle
    /// </summary>
    public class AdPathEventLogScanningTargetMessageHandler : ScanningTargetMessageHandler<BaseEventLogScanningTarget, BaseEventLogScanningTargetDto>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdPathEventLogScanningTargetMessageHandler"/> class.
        /// </summary>
        /// <param name="repository">The BaseEventLog repository</param>
        /// <param name="dbContextFactory">The instance of the IDbConetxtfactory</param>
        /// <param name="systemUpdateRepository">The instance of the ISystemUpdateRepository</param>
        /// <param name="assetJournalRepository">The journal of all assets that have ben added, updated or removed</param>
        /// <param name="dateTimeService">The <see cref="IDateTimeService"/></param>
        /// <param name="cloudConfigurationRepository">The <see cref="ICloudConfigurationRepository"/></param>
        /// <param name="jobExecutorFactory">The instance of the IJobExecutorFactory</param>  
        public AdPathEventLogScanningTargetMessageHandler(
            IAdPathEventLogsScanningTargetRepository repository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        /// <inheritdoc/>
        protected override void InvalidateCache(IDbContext context)
        {
            // Only the event log cache item is marked, so only readers of event log targets see
            // the change.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.ScanningTargetsEventLog });
        }

        /// <inheritdoc/>
        protected override List<BaseEventLogScanningTarget> MapToDomainObject(BaseEventLogScanningTargetDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // Not supported; calling this overload throws NotSupportedException, and this handler
            // maps through the single-object overload below.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        protected override BaseEventLogScanningTarget MapToDomainObject(BaseEventLogScanningTargetDto dtoObject)
        {
            // A ScanningTargetId of zero becomes Id zero, which stands for a record with no local
            // row yet; Scantype, Scantarget and Netbiosdomain are copied as they arrive, without
            // checking.
            return new BaseEventLogScanningTarget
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
                Scantype = dtoObject.Scantype,
                Scantarget = dtoObject.Scantarget,
                Netbiosdomain = dtoObject.Netbiosdomain
            };
        }
    }
}
