/*
 * Every 300 seconds, sends installation data for this server's cloud configuration through the
 * installation data manager. Nothing is sent unless the manager is enabled, the configuration can
 * sync to the cloud and the license token is valid. A full message goes out on the first eligible
 * run and then whenever more than 12 hours of database time have passed since the last one. Every
 * other eligible run sends status only. Exceptions mark the configuration as syncing with errors
 * and are logged, not rethrown.
 */
namespace PrineMex.LECServiceAgent.BL.Jobs
{
    using System;
    using PrineMex.BL;
    using PrineMex.DL;
    using PrineMex.IDL.Lec;
    using PrineMex.LECServiceAgent.Interfaces.IBL;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.Logging;
    using CloudConfiguration = PrineMex.Domain.Lec.CloudConfiguration;
    using LecLicenseStatus = PrineMex.LECServiceAgent.Domain.Enums.LicenseTokenStatus;

    /// <summary>sends installation data and server status to lec job.</summary>
    public class InstallationDataAndScanServerStatusJob : LecJob
    {
        /// <summary>
        /// Holds the database time of the last full send. Null means the next eligible run sends
        /// full data.
        /// </summary>
        private DateTime? lastSendInstallationDataToLec;
        private readonly IInstallationDataManager installationDataManager;
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;
        private readonly IDateTimeService dateTimeService;
        private readonly ILecLicenseManager lecLicenseManager;
        private readonly IScanConfig scanConfig;

        /// <summary>Initializes a new instance of the <see cref="InstallationDataAndScanServerStatusJob"/> class.</summary>
        /// <param name="installationDataManager">The installation data manager.</param>
        /// <param name="cloudConfigurationRepository">The cloud configuration repository.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <param name="lecLicenseManager">The lec license manager.</param>
        /// <param name="scanConfig">The scan config.</param>
        public InstallationDataAndScanServerStatusJob(
            IInstallationDataManager installationDataManager,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IDateTimeService dateTimeService,
            ILecLicenseManager lecLicenseManager,
            IScanConfig scanConfig)
            : base(TimeSpan.FromSeconds(300))
        {
            this.installationDataManager = installationDataManager ?? throw new ArgumentNullException(nameof(installationDataManager));
            this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.lecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <inheritdoc cref="LecJob.ExecuteJob" />
        public override void ExecuteJob()
        {
            CloudConfiguration config = null;

            try
            {
                if (!this.installationDataManager.IsEnabled)
                {
                    // Clearing the time makes the first run after the manager is enabled again
                    // send full data.
                    this.lastSendInstallationDataToLec = null;
                    this.installationDataManager.IsJobExecuted = false;
                    return;
                }

                // IsJobExecuted is set before the configuration and license checks, so it stays
                // true even when those checks end the run early.
                this.installationDataManager.IsJobExecuted = true;
                config = this.cloudConfigurationRepository.GetCloudConfiguration(serverName: this.scanConfig.ThisServer);
                if (config == null || !config.CanSyncToCloud || this.lecLicenseManager.FetchLicenseTokenStatus(config) != LecLicenseStatus.Valid)
                {
                    return;
                }

                // The comparison is strict. For example, after a full send at 08:00, a run at
                // exactly 20:00 sends status only and the run at 20:05 sends full data.
                if (!this.lastSendInstallationDataToLec.HasValue || this.dateTimeService.GetDatabaseDateTime()
                     > this.lastSendInstallationDataToLec.Value.AddHours(12))
                {
                    // The time is recorded before sending, so a full send that throws still pushes
                    // the next full attempt 12 hours out, with status-only sends in between.
                    this.lastSendInstallationDataToLec = this.dateTimeService.GetDatabaseDateTime();
                    Logging.LogSection(LogSection.Lec, LogLevel.Debug, "Sending installation data to LEC");
                    this.installationDataManager.SendInstallationDataToLec(config, false);
                }
                else
                {
                    Logging.LogSection(LogSection.Lec, LogLevel.Debug, "Sending server status data to LEC");
                    this.installationDataManager.SendInstallationDataToLec(config, true);
                }
            }
            catch (Exception ex)
            {
                // The configuration passed here is null if the failure happened before it was
                // read.
                using (var dbContext = new DatabaseContext(70, Constants.CloudUI, Constants.RemoteControl))
                {
                    this.cloudConfigurationRepository.SetCloudConfigurationSyncingWithErrors(
                        config,
                        Constants.UnableToSyncWithCloudPlatformMessage,
                        dbContext);
                }

                Logging.LogSection(LogSection.Lec, LogLevel.Error, "Cloud sync error: " + ex.GetInnermostExceptionMessage(string.Empty));
            }
        }
    }
}
