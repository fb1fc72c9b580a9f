/*
 * Checks, on a cycle in hours taken from the auto-update settings, whether the prerequisites for
 * deploying automatic updates hold for the server that fetches updates, and clears that server's
 * feedback message when they do.
 */
using System;
using PrineMex.BL.AutoUpdater;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs
{
    public class CheckAutoUpdateRequisitesJob : CheckForServiceUpdatesJobBase
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first comparison below yields a span far above six
        /// hours.
        /// </summary>
        private DateTime lastUpdateCheckFailure = DateTime.MinValue;

        public CheckAutoUpdateRequisitesJob(IScanConfig scanConfig,  IAutoUpdateRepository autoUpdateRepository,
            IAsServerRepository asServerRepository,  IAutoUpdateApiManager autoUpdateApiManager, IDatabaseSqlRepository databaseSqlRepository, IAsServerAutoUpdateManager asServerAutoUpdateManager, IDbContextFactory dbContextFactory, 
            IDateTimeService dateTimeService, ISqlRepository sqlRepository, ILicenseTokenManager licenseTokenManager, IRegistryManager registryManager) : base(TimeSpan.FromHours(AutoUpdateSettings.AutoUpdateRequisitesJobCycleInHours), scanConfig, asServerRepository, databaseSqlRepository, autoUpdateRepository, dbContextFactory, autoUpdateApiManager, asServerAutoUpdateManager, dateTimeService, sqlRepository, licenseTokenManager, registryManager)
        {
            // Sets a one-minute initial delay on the base job.
            base.InitialDelay = TimeSpan.FromMinutes(1);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!AreAutomaticUpdatesAllowed())
            {
                return;
            }

            // Without a fetcher server nothing can be checked, and the error is logged on each
            // such run.
            var autoUpdateFetcherServer = AsServerRepository.GetAutoUpdateFetcherServer();
            if (autoUpdateFetcherServer == null)
            {
                Logging.LogSection(LogSection.AutoUpdater, LogLevel.Error, "Could not verify prerequisites for deploying updates as no auto update fetcher server was found.");
                return;
            }

            // True when more than six hours have passed since the previous run reached this point,
            // e.g. a run seven hours after the last gives 7 and true; the first run is always
            // true.
            var errorWhileWritingAutoUpdateRegistryFiles = (DateTimeService.GetUtcDateTime() - lastUpdateCheckFailure).TotalHours > 6;
            var prerequisiteChecksSucceeded = AutoUpdatePrerequisiteChecksSucceeded(autoUpdateFetcherServer, errorWhileWritingAutoUpdateRegistryFiles);
            // The time is stored after every check, whether it succeeded or not.
            lastUpdateCheckFailure = DateTimeService.GetUtcDateTime();
            if (prerequisiteChecksSucceeded)
            {
                // A failed check leaves the existing feedback message unchanged.
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(autoUpdateFetcherServer, string.Empty);
            }
        }
    }
}
