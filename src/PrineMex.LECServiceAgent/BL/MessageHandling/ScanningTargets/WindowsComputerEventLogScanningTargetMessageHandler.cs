namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    using Interfaces.IBL.Factories;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.ScanningTargets;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.ScanningTargets;
    using EntityFramework.Toolkit;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
    using PrineMex.Utilities;

    /// <inheritdoc />
    public class WindowsComputerEventLogScanningTargetMessageHandler : ScanningTargetMessageHandler<BaseEventLogScanningTarget, BaseEventLogScanningTargetDto>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsComputerEventLogScanningTargetMessageHandler"/> class.
        /// </summary>
        /// <param name="repository">The <see cref="IWindowsComputerEventLogScanningTargetRepository"/> for the class.</param>
        /// <param name="dbContextFactory">The <see cref="IDbContextFactory"/> needed for repository actions.</param>
        /// <param name="systemUpdateRepository">The <see cref="ISystemUpdateRepository"/> for cache updates.</param>
        /// <param name="assetJournalRepository">The <see cref="IAssetJournalRepository"/> for recording cloud interactions</param>
        /// <param name="dateTimeService">The <see cref="IDateTimeService"/>.</param>
        /// <param name="cloudConfigurationRepository">The <see cref="ICloudConfigurationRepository"/>.</param>
        /// <param name="jobExecutorFactory">The <see cref="IRoundTripJobExecutorFactory"/> that provides access to job executors.</param>
        public WindowsComputerEventLogScanningTargetMessageHandler(IWindowsComputerEventLogScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) : base(repository, dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
        }

        /// <inheritdoc />
        protected override void InvalidateCache(IDbContext context)
        {
            // Refreshes only the Windows event log scanning target cache item, so automessaging
            // sees this change.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WindowsComputerEventLogScanningTargetSettings);
        }

        /// <inheritdoc />
        protected override BaseEventLogScanningTarget MapToDomainObject(BaseEventLogScanningTargetDto dtoObject)
        {
            // Unlike the Sccm mapping, ScheduleId and LastUpdate are not mapped here, so an update
            // saves their default values.
            var domainObject = new BaseEventLogScanningTarget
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

            // The scan schedule is passed through as given, and this handler keeps no separate
            // schedule row.
            return domainObject;
        }
    }
}
