/*
 * Runs every minute, reads this server's cloud configuration and switches the push-related
 * managers on or off to match it. Other jobs read those flags; for example,
 * InstallationDataAndScanServerStatusJob checks installationDataManager.IsEnabled before sending
 * anything. The first time External logging is at Debug, it also writes a file next to the
 * executing assembly holding the asset journal tracker blacklist, preceded by the client and
 * install keys when both are set. Any failure while reading or applying the configuration marks
 * the configuration as syncing with errors and is logged, not rethrown.
 */
namespace PrineMex.LECServiceAgent.BL.Jobs
{
    using System;
    using System.IO;
    using System.Reflection;
    using PrineMex.BL;
    using PrineMex.DL;
    using PrineMex.IDL.Lec;
    using PrineMex.LECServiceAgent.Interfaces.IBL;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.Logging;
    using CloudConfiguration = PrineMex.Domain.Lec.CloudConfiguration;
    using DatabaseCloudConfigurationStatus = PrineMex.Domain.Lec.Enums.CloudConfigurationStatus;

    /// <summary>
    /// Inits sending the data to LEC without waiting for the end of the main OnPrem job cycle.
    /// </summary>
    public class InitSendDataToLecJob : LecJob
    {
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;
        private readonly IAssetJournalManager assetJournalManager;
        private readonly IScanConfig scanConfig;
        private readonly IScanningQueueStatusManager scanningQueueStatusManager;
        private readonly IInstallationDataManager installationDataManager;
        private readonly IDateTimeService dateTimeService;
        private readonly IAssetJournalTrackerBlackList assetJournalTrackerBlackList;
        private readonly ISqsManager sqsManager;
        private readonly RefreshLicenseTokenManager refreshLicenseTokenManager;

        /// <summary>
        /// This flag is set after the first write attempt, whether it succeeded or not, and after
        /// an empty assembly path, so the file is written at most once per job instance.
        /// </summary>
        private bool logOnPremFiles = false;

        /// <summary>Initializes a new instance of the <see cref="InitSendDataToLecJob"/> class.</summary>
        /// <param name="cloudConfigurationRepository">The cloud configuration repository.</param>
        /// <param name="assetJournalManager">The asset journal manager.</param>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="scanningQueueStatusManager">The scanning queue status manager.</param>
        /// <param name="installationDataManager">The installation data manager.</param>
        /// <param name="dateTimeService">The date and time service.</param>
        /// <param name="assetJournalTrackerBlackList">The Asset_Journal_Tracker_Blacklist repository.</param>
        /// <param name="sqsManager">The SQS manager.</param>
        /// <param name="refreshLicenseTokenManager">The refresh license token manager.</param>
        public InitSendDataToLecJob(
            ICloudConfigurationRepository cloudConfigurationRepository,
            IAssetJournalManager assetJournalManager,
            IScanConfig scanConfig,
            IScanningQueueStatusManager scanningQueueStatusManager,
            IInstallationDataManager installationDataManager,
            IDateTimeService dateTimeService,
            IAssetJournalTrackerBlackList assetJournalTrackerBlackList,
            ISqsManager sqsManager,
            RefreshLicenseTokenManager refreshLicenseTokenManager)
            : base(TimeSpan.FromMinutes(1))
        {
            this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.scanningQueueStatusManager = scanningQueueStatusManager ?? throw new ArgumentNullException(nameof(scanningQueueStatusManager));
            this.installationDataManager = installationDataManager ?? throw new ArgumentNullException(nameof(installationDataManager));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.assetJournalTrackerBlackList = assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
            this.sqsManager = sqsManager ?? throw new ArgumentNullException(nameof(sqsManager));
            this.refreshLicenseTokenManager = refreshLicenseTokenManager ?? throw new ArgumentNullException(nameof(refreshLicenseTokenManager));
            // TriggerOnStartup is set so the job also runs at startup, letting the manager flags
            // be set without waiting a full interval.
            this.TriggerOnStartup = true;
        }

        /// <summary>
        /// Executes the job.
        /// </summary>
        public override void ExecuteJob()
        {
            CloudConfiguration cloudConfiguration = null;
            try
            {
                cloudConfiguration = this.cloudConfigurationRepository.GetCloudConfiguration(serverName: this.scanConfig.ThisServer);
                // A null configuration turns every flag off, because each property pattern fails
                // on null.
                this.SetManagersEnabled(cloudConfiguration);
                if (!this.logOnPremFiles && Logging.ShouldBeLogged(LogSection.External, LogLevel.Debug))
                {
                    this.LogOnPremCloudConfigurationFile(cloudConfiguration);
                }
            }
            catch (Exception ex)
            {
                // The error state is written through a new DatabaseContext. The configuration
                // passed here is still null if reading it was what threw.
                using (var dbContext = new DatabaseContext(62, Constants.CloudUI, Constants.RemoteControl))
                {
                    this.cloudConfigurationRepository.SetCloudConfigurationSyncingWithErrors(
                        cloudConfiguration,
                        Constants.UnableToSyncWithCloudPlatformMessage,
                        dbContext);
                }

                // The exception is logged and not rethrown.
                Logging.LogSection(LogSection.Lec, LogLevel.Error, "Cloud sync error: " + ex.GetInnermostExceptionMessage(string.Empty));
            }
        }

        private void SetManagersEnabled(CloudConfiguration cloudConfiguration)
        {
            // There are three gates. The asset journal, scanning queue status and installation
            // data managers need CanSyncToCloud. SQS needs only a successful initial push. License
            // refresh also needs the status not to be PushingFailed. For example,
            // IsInitialPushSuccessful true with status PushingFailed leaves SQS on and license
            // refresh off.
            var isInitialPushSuccessful = cloudConfiguration is { IsInitialPushSuccessful: true } && cloudConfiguration.Status != DatabaseCloudConfigurationStatus.PushingFailed;
            var isPushToCloudEnabled = cloudConfiguration is { CanSyncToCloud: true };

            this.assetJournalManager.IsEnabled = isPushToCloudEnabled;
            this.scanningQueueStatusManager.IsEnabled = isPushToCloudEnabled;
            this.installationDataManager.IsEnabled = isPushToCloudEnabled;
            this.sqsManager.IsEnabled = cloudConfiguration is { IsInitialPushSuccessful: true };
            this.refreshLicenseTokenManager.IsEnabled = isInitialPushSuccessful;
        }

        private void LogOnPremCloudConfigurationFile(CloudConfiguration cloudConfiguration)
        {
            // An empty directory only logs a warning, and then sets the flag so the write is not
            // attempted again.
            var assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrWhiteSpace(assemblyLocation))
            {
                Logging.LogSection(LogSection.External, LogLevel.Warning, $"Couldn't write {Constants.CloudAbbreviation}_log file because assembly path is empty");
                this.logOnPremFiles = true;
                return;
            }

            // Both keys must be non-null for their values to be written, each on its own line and
            // followed by a blank line and the blacklist JSON. Otherwise the file holds only the
            // JSON.
            var bypassDemoCheckApiKey = cloudConfiguration is { ClientKey: not null, InstallKey: not null };
            var assetJournalTrackerBlackList = this.assetJournalTrackerBlackList.BlackListToJson();

            var log = bypassDemoCheckApiKey
                ? $"{cloudConfiguration.ClientKey.Value}{Environment.NewLine}{cloudConfiguration.InstallKey.Value}{Environment.NewLine}{Environment.NewLine}{assetJournalTrackerBlackList}"
                : assetJournalTrackerBlackList;

            // The file name takes the service time formatted with FileNameDateFormat.
            var fileNameUTC = this.dateTimeService.GetServiceDateTime().ToString(Constants.FileNameDateFormat);
            var fileName = Path.Combine(assemblyLocation, $"{Constants.CloudAbbreviation}_log_{fileNameUTC}");

            try
            {
                File.WriteAllText(fileName, log);
                Logging.LogSection(LogSection.External, LogLevel.Debug, $"Writing {Constants.CloudAbbreviation}_log in {assemblyLocation} ...");
            }
            catch (Exception ex)
            {
                // A failed write only produces a warning, and the flag below is still set.
                Logging.LogSection(LogSection.External, LogLevel.Warning, ex, $"Couldn't write {Constants.CloudAbbreviation}_log in {assemblyLocation}");
            }

            this.logOnPremFiles = true;
        }
    }
}
