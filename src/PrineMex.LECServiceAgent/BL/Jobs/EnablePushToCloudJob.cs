/*
 * Drives the initial push of asset data for this server's cloud configuration, once per
 * LecEnablePushToCloudJobCycleInMinutes. With no configuration it does nothing, and a deleted
 * configuration is unlinked and removed. Without a push identifier it starts an initial push when
 * the enabled flag differs from the requested one. With a push identifier it polls
 * FinalizeInitialPush, spacing the calls further apart once one and then two hours have passed
 * since progress was first read. The polling state lives in instance fields, so the same job
 * instance must run every cycle for the spacing and single error log to hold.
 */
namespace PrineMex.LECServiceAgent.BL.Jobs
{
    using System;
    using PrineMex.BL;
    using PrineMex.IDL.Lec;
    using PrineMex.LECServiceAgent.Domain.Enterprise;
    using PrineMex.LECServiceAgent.Domain.Enums;
    using PrineMex.LECServiceAgent.Interfaces.IBL;
    using PrineMex.LECServiceAgent.Utilities;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Logging;
    using CloudConfiguration = PrineMex.Domain.Lec.CloudConfiguration;
    using DatabaseCloudConfigurationStatus = PrineMex.Domain.Lec.Enums.CloudConfigurationStatus;

    /// <summary>
    /// Enable push to cloud job.
    /// </summary>
    public class EnablePushToCloudJob : LecJob
    {
        private readonly IAssetJournalManager assetJournalManager;
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// cycleMultiplier is the wanted number of minutes between FinalizeInitialPush calls.
        /// lastUpdateTimeInMultipliedCycles counts the job runs since the last call.
        /// </summary>
        private double cycleMultiplier;
        private int lastUpdateTimeInMultipliedCycles;
        private LecInitialPushProgress lastPushProgress;
        /// <summary>
        /// shouldReport limits the error log to one entry per poll. shouldInitiateProgressCheck
        /// forces a call on the first run that sees a push identifier.
        /// </summary>
        private bool shouldReport;
        private bool shouldInitiateProgressCheck = true;

        /// <summary>Initializes a new instance of the <see cref="EnablePushToCloudJob"/> class.</summary>
        /// <param name="assetJournalManager">The asset journal manager.</param>
        /// <param name="cloudConfigurationRepository">The cloud configuration repository.</param>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="dateTimeService">The date time service.</param>
        public EnablePushToCloudJob(
            IAssetJournalManager assetJournalManager,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService)
            : base(TimeSpan.FromMinutes(LecSettings.LecEnablePushToCloudJobCycleInMinutes))
        {
            this.assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            // Starting the multiplier at one cycle length makes the first ratio 1, which means a
            // check on every run.
            this.cycleMultiplier = LecSettings.LecEnablePushToCloudJobCycleInMinutes;
            this.lastPushProgress = new LecInitialPushProgress();
        }

        /// <inheritdoc cref="LecJob.ExecuteJob"/>
        public override void ExecuteJob()
        {
            var cloudConfig = this.cloudConfigurationRepository.GetCloudConfiguration(serverName: scanConfig.ThisServer);
            if (cloudConfig is null)
            {
                return;
            }

            if (cloudConfig.IsDeleted)
            {
                assetJournalManager.UnlinkInstallationAndRemoveCloudConfiguration(cloudConfig);

                return;
            }

            if (cloudConfig.PushIdentifier.HasValue)
            {
                // The ratio is the number of runs between calls, and the counter is incremented
                // before the comparison. For example, with a 5-minute cycle and a multiplier of 15
                // the ratio is 3, so the call happens on every third run.
                double minutesBetweenChecks = RecalculateMultipliersBetweenFinalizeInitialPushCalls(cloudConfig);
                this.lastUpdateTimeInMultipliedCycles++;
                if (this.shouldInitiateProgressCheck || this.lastUpdateTimeInMultipliedCycles >= minutesBetweenChecks)
                {
                    this.shouldInitiateProgressCheck = false;
                    // The returned progress is kept for the following runs, the counter is reset
                    // and the error report is re-armed for this new poll.
                    this.lastPushProgress = this.assetJournalManager.FinalizeInitialPush(cloudConfig, this.cycleMultiplier);
                    this.lastUpdateTimeInMultipliedCycles = 0;
                    this.shouldReport = false;
                }

                // Nothing is logged once the push has completed, or when the error for this poll
                // has already been logged.
                if (this.lastPushProgress?.Status == InitialPushStatus.Completed || this.shouldReport)
                {
                    return;
                }

                // For example, with a ratio of 3, a counter of 1 and a 5-minute cycle, (3 - 1) * 5
                // gives 10 minutes until the next check.
                var minutesUntilNextCheck = (minutesBetweenChecks - this.lastUpdateTimeInMultipliedCycles) * LecSettings.LecEnablePushToCloudJobCycleInMinutes;
                // An overdue push asks the user to contact support instead of giving a time.
                var suffix = cloudConfig.Status != DatabaseCloudConfigurationStatus.PushingOverdue ? $"check in {minutesUntilNextCheck} minutes." : "Please contact support.";
                var logMessage = this.lastPushProgress is { ErrorMessages: { Count: > 0 } } ?
                    $"Push has finalized with {ErrorMessageHelper.GenerateUserErrorMessagePart(this.lastPushProgress)}. Next check in {suffix}" :
                    $"Error preparing {Constants.CloudPlatform}, next check in {suffix}";

                Logging.LogSection(LogSection.Installer, LogLevel.Error, logMessage);

                this.shouldReport = true;
            }
            else
            {
                // With no push identifier yet, an initial push starts whenever the current
                // IsPushToCloudEnabled differs from the requested EnablePushToCloud. A null
                // request counts as false.
                if (cloudConfig.IsPushToCloudEnabled != cloudConfig.EnablePushToCloud.GetValueOrDefault())
                {
                    this.assetJournalManager.DoInitialPush(cloudConfig);
                }
            }
        }

        /// <summary>
        /// Returns the number of job runs between FinalizeInitialPush calls. Until
        /// FirstGetInitialPushProgress is set, the current multiplier is kept. After that, the
        /// elapsed database time picks the after-first-hour setting for 1 to under 2 hours and the
        /// after-second-hour setting from 2 hours on; under 1 hour the multiplier is unchanged. The
        /// ratio can be fractional, which the &gt;= comparison in ExecuteJob handles.
        /// </summary>
        private double RecalculateMultipliersBetweenFinalizeInitialPushCalls(CloudConfiguration cloudConfiguration)
        {
            if (!cloudConfiguration.FirstGetInitialPushProgress.HasValue)
            {
                return this.cycleMultiplier / LecSettings.LecEnablePushToCloudJobCycleInMinutes;
            }

            TimeSpan elapsedTime = this.dateTimeService.GetDatabaseDateTime() - cloudConfiguration.FirstGetInitialPushProgress.Value;
            var totalHoursForInitialPush = elapsedTime.TotalHours;

            if (totalHoursForInitialPush >= 1 && totalHoursForInitialPush < 2)
            {
                this.cycleMultiplier = LecSettings.LecFinalizeInitialPushCycleInMinutesAfterFirstHour;
            }

            if (totalHoursForInitialPush >= 2)
            {
                this.cycleMultiplier = LecSettings.LecFinalizeInitialPushCycleInMinutesAfterSecondHour;
            }

            return this.cycleMultiplier / LecSettings.LecEnablePushToCloudJobCycleInMinutes;
        }
    }
}
