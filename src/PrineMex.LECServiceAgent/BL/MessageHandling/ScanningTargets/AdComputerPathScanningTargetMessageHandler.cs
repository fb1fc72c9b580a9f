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
    /// Handles the incoming Ad computer path scanning target messages and makes sure they are handle
    /// </summary>
    public class AdComputerPathScanningTargetMessageHandler : ScanningTargetMessageHandler<WindowsComputerBaseScanningTarget, WindowsComputerBaseScanningTargetDto>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdComputerPathScanningTargetMessageHandler"/> class.
        /// </summary>
        /// <param name="repository">The ActiveDirectory repository</param>
        /// <param name="dbContextFactory">The instance of the IDbConetxtfactory</param>
        /// <param name="systemUpdateRepository">The instance of the ISystemUpdateRepository</param>
        /// <param name="assetJournalRepository">The journal of all assets that have ben added, updated or removed</param>
        /// <param name="dateTimeService">The <see cref="IDateTimeService"/></param>
        /// <param name="cloudConfigurationRepository">The <see cref="ICloudConfigurationRepository"/></param>
        /// <param name="jobExecutorFactory">The instance of the IJobExecutorFactory</param>  
        public AdComputerPathScanningTargetMessageHandler(
            IAdComputerScanningTargetRepository repository,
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
            // Only the general scanning-target cache item is marked for refresh, not the
            // directory-specific ones that the other handlers use, so readers of those caches are
            // not told about computer path changes from this handler.
            SystemUpdateRepository.UpdateCacheItems(context, new[] { SystemUpdate.ScanningTargets });
        }

        /// <inheritdoc/>
        protected override List<WindowsComputerBaseScanningTarget> MapToDomainObject(WindowsComputerBaseScanningTargetDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            // The overload that builds a list of domain objects with a context is not supported
            // here, and any caller that reaches it fails with NotSupportedException; the
            // single-object overload below is the mapping this handler provides.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        protected override WindowsComputerBaseScanningTarget MapToDomainObject(WindowsComputerBaseScanningTargetDto dtoObject)
        {
            // The message's ScanningTargetId becomes the local Id, so a value of zero stands for a
            // record that has no local row yet. Scantype, Scantarget and Netbiosdomain are copied
            // as they arrive, without checking.
            return new WindowsComputerBaseScanningTarget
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
