#region using directives

using System;
using PrineMex.BL.AutoUpdater;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

#endregion

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job that periodically checks for any available update of the general Ralvorix scanning service. NOT for individual components.
    /// </summary>
    /// <seealso cref="T:PrineMex.BL.Jobs.CheckForServiceUpdatesJobBase"/>
    public class CheckForServiceUpdatesJob : CheckForServiceUpdatesJobBase
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckForServiceUpdatesJob"/> class.
        /// </summary>
        public CheckForServiceUpdatesJob(IScanConfig scanConfig,
            IAutoUpdateRepository autoUpdateRepository, IAsServerRepository asServerRepository, 
            IAutoUpdateApiManager autoUpdateApiManager, IDatabaseSqlRepository databaseSqlRepository,
            IAsServerAutoUpdateManager asServerAutoUpdateManager, IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService, PrineMex.DL.Infrastructure.ISqlRepository sqlRepository, ILicenseTokenManager licenseTokenManager, IRegistryManager registryManager)
            : base(TimeSpan.FromHours(AutoUpdateSettings.AutoUpdateCheckServiceUpdateCycleInHours), scanConfig, asServerRepository,
                databaseSqlRepository, autoUpdateRepository, dbContextFactory, autoUpdateApiManager, asServerAutoUpdateManager, dateTimeService, sqlRepository, licenseTokenManager, registryManager)
        {
            // The check runs one minute after startup instead of waiting a full cycle, which is
            // measured in hours.
            this.TriggerOnStartup = true;
            this.InitialDelay = TimeSpan.FromMinutes(1);
        }
        #endregion

        #region methods

        /// <summary>
        ///     Method that is called when the job has to execute its logic.
        /// </summary>
        /// <param name="e"></param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The check depends on state set up by the base class; until that is in place the run
            // is skipped and tried again on the next cycle.
            if (!this.IsInitializedCorrectly)
            {
                // do nothing when service is not initialized correctly yet 
                return;
            }

            // Only the service name passed here is checked for updates; individual components are
            // not covered by this job.
            this.ExecuteServiceUpdateCheck("RalvorixAgent");
        }

        #endregion
    }
}
