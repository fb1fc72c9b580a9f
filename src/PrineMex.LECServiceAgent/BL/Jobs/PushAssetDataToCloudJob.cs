using PrineMex.BL;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using System;
using System.Configuration;
using LecSettings = PrineMex.LECServiceAgent.BL.LecSettings;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Pushes location asset data to the cloud partner.
    /// </summary>
    public class PushAssetDataToCloudJob : LecJob
    {
        #region Constructors

        /// <summary>
        /// Public constructor with a configurable time interval.
        /// </summary>
        public PushAssetDataToCloudJob(ICloudConfigurationRepository cloudConfigurationRepository,
            IAssetJournalManager assetJournalManager,
            ILecLicenseManager lecLicenseManager,
            IDbContextFactory dbContextFactory,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            IDatabaseSqlServerManager databaseSqlServerManager)
            : base(TimeSpan.FromSeconds(LecSettings.LecJournalSyncIntervalInSeconds))
        {
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _databaseSqlServerManager = databaseSqlServerManager ?? throw new ArgumentNullException(nameof(databaseSqlServerManager));
            _lecLicenseManager= lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
        }

        /// <summary>
        /// Sync for the first time.
        /// </summary>
        public bool JobFirstTimeExecuted { get => _jobFirstTimeExecuted; set => _jobFirstTimeExecuted = value; }


        #endregion

        #region Base (Abstract) Class Members

        /// <summary>
        /// Pushes location asset data to the cloud partner.
        /// </summary>
        public override void ExecuteJob()
        {
            CloudConfiguration cloudConfig = null;
            try
            {
                // The push needs SQL Server; on any other provider the job marks itself as not
                // executed and stops.
                if (!_assetJournalManager.IsEnabled || !DB.Instance.IsSqlServer)
                {
                    _assetJournalManager.IsJobExecuted = false;
                    return;
                }
               
                _assetJournalManager.IsJobExecuted = true;

                cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(serverName: _scanConfig.ThisServer);
                // The checks run left to right and stop at the first failure, so the database size
                // check, which can stop the push, only runs for a configuration that may sync, and
                // the license status is only fetched when the size limit is not reached.
                if (cloudConfig == null || !cloudConfig.CanSyncToCloud || CheckDatabaseSizeAndStopPushToCloudIfNecessary(cloudConfig) || _lecLicenseManager.FetchLicenseTokenStatus(cloudConfig) != LicenseTokenStatus.Valid)
                {
                    return;
                }

                using (var context = _dbContextFactory.Create())
                {
                    _assetJournalManager.Process(cloudConfig, context);
                }
            }
            catch (Exception ex)
            {
                // cloudConfig is still null if the failure happened before it was loaded, and that
                // null is passed on.
                using (var context = new DatabaseContext())
                {
                    _cloudConfigurationRepository.SetCloudConfigurationSyncingWithErrors(cloudConfig, Constants.UnableToSyncWithCloudPlatformMessage, context);
                }

                Logging.LogSection(LogSection.LecBL, LogLevel.Error, "" + LogSection.Job + LogSection.PushToCloud + @"Error pushing asset data to the cloud platform. " + ex.GetInnermostExceptionMessage());
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Check the local database size and stop pushing to cloud if close to limit of 9.5GB.
        /// </summary>
        /// <returns>A bool value.</returns>
        /// <remarks>SQL Server Express has a maximum of 10GB.</remarks>
        private bool CheckDatabaseSizeAndStopPushToCloudIfNecessary(CloudConfiguration cloudConfig)
        {
            bool result = false;

            int minutesInterval;
            // The check interval comes from app settings and is clamped: a value from 1 to 60 is
            // used as it is, and a missing, non-numeric or out-of-range value becomes 30. For
            // example 90 gives 30 and 15 gives 15.
            if (int.TryParse(ConfigurationManager.AppSettings[Constants.CloudConfigurationKeySizeOfJournalDatabaseCheckIntervalInMinutes], out int sizeOfJournalDatabaseCheckIntervalInMinutesFromConfiguration))
            {
                minutesInterval = sizeOfJournalDatabaseCheckIntervalInMinutesFromConfiguration >= 1 && sizeOfJournalDatabaseCheckIntervalInMinutesFromConfiguration <= 60 ? sizeOfJournalDatabaseCheckIntervalInMinutesFromConfiguration : 30;
            }
            else
            {
                minutesInterval = 30;
            }

            // _tableLimitLastVerified starts at DateTime.MinValue, so the first call always runs
            // the size check.
            if (cloudConfig != null && cloudConfig.CanSyncToCloud && _tableLimitLastVerified.AddMinutes(minutesInterval) < _dateTimeService.GetServiceDateTime())
            {
                // The timestamp is saved before the size query, so a query that throws is not
                // retried until the next interval has passed.
                _tableLimitLastVerified = _dateTimeService.GetServiceDateTime();
                if (_databaseSqlServerManager.TableLimitReached(Constants.DatabaseTablesToCheckDatabaseSize))
                {
                    // true is returned only on the run that performs the check and finds the limit
                    // reached; runs between checks return false.
                    result = true;

                    _assetJournalManager.StopPushToCloud(cloudConfig, 
                        stopPushToCloudReason: @"Local physical database is greater than 9.5GB. " + Environment.NewLine + @"Currently SQL Server Express is limited to 10GB so " +
                                               $"{Constants.CloudPlatform} will stop pushing.");
                }
            }

            return result;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a cloud configuration repository providing a implementation of the <see cref="ICloudConfigurationRepository"/> interface.
        /// </summary>
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        /// <summary>
        /// Represents a asset journal manager providing a implementation of the <see cref="IAssetJournalManager"/> interface.
        /// </summary>
        private readonly IAssetJournalManager _assetJournalManager;

        /// <summary>
        /// Represents a Db context factory providing a implementation of the <see cref="IDbContextFactory"/> interface.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Represents a scan configuration providing a implementation of the <see cref="IScanConfig"/> interface.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Represents a DateTime service providing a implementation of the <see cref="IDateTimeService"/> interface.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Represents a database sql server manager providing a implementation of the <see cref="IDatabaseSqlServerManager"/> interface.
        /// </summary>
        private readonly IDatabaseSqlServerManager _databaseSqlServerManager;

        /// <summary>
        /// Represents a LEC License Manager providing a implementation of the <see cref="ILecLicenseManager"/> interface.
        /// </summary>
        private readonly ILecLicenseManager _lecLicenseManager;

        /// <summary>
        /// Represents the cutoff value when the limit of a table was reached.
        /// </summary>
        private DateTime _tableLimitLastVerified;

        /// <summary>
        /// Determines if this job has been executed at least for one time.
        /// </summary>
        private bool _jobFirstTimeExecuted = true;

        #endregion
    }
}
