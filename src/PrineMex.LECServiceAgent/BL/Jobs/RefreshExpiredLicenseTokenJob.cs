using PrineMex.BL;
using PrineMex.DL;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using System;
using System.Net;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Refreshes the license token for an location.
    /// </summary>
    public class RefreshExpiredLicenseTokenJob : LecJob
    {
        #region Constructors

        /// <summary>
        /// Public constructor with injected dependencies.
        /// </summary>
        public RefreshExpiredLicenseTokenJob(ILecLicenseManager lecLicenseManager, 
            ICloudConfigurationRepository cloudConfigurationRepository,
            IDbContextFactory contextFactory,
            IDateTimeService dateTimeService,
            IScanConfig scanConfig,
            ICloudApiManager cloudApiManager,
            RefreshLicenseTokenManager refreshLicenseTokenManager)
            : base(TimeSpan.FromSeconds(20 * 60))
        {
            LecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(cloudApiManager));
            _refreshLicenseTokenManager = refreshLicenseTokenManager ?? throw new ArgumentNullException(nameof(refreshLicenseTokenManager));
        }

        #endregion

        #region Base (Abstract) Class Members

        /// <summary>
        /// Refreshes the license token for an location.
        /// </summary>
        public override void ExecuteJob()
        {
            if (!_refreshLicenseTokenManager.IsEnabled)
            {
                return;
            }

            if (_refreshExpiredLicenseTokenJobIntervalAfter1Hour != null && _refreshExpiredLicenseTokenJobIntervalAfter2Hours != null)
            {
                // While a backoff window is set, runs between one hour after the first error and
                // the end of the window are skipped. For example, first error at 10:00 gives a
                // window of 10:00 to 12:00, so runs from 11:00 to 12:00 are skipped and runs
                // before 11:00 still try.
                if (_dateTimeService.GetDatabaseDateTime() > _refreshExpiredLicenseTokenJobIntervalAfter1Hour.Value.AddHours(1) && _dateTimeService.GetDatabaseDateTime() < _refreshExpiredLicenseTokenJobIntervalAfter2Hours)
                {
                    return;
                }
            }

            CloudConfiguration cloudConfig = null;

            try
            {
                using (var context = _contextFactory.Create())
                {
                    cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(context, _scanConfig.ThisServer);
                }

                if (cloudConfig != null)
                {
                    // A refresh happens if the stored token is empty or close to expiring, or if
                    // its status is already Expired.
                    if (LecLicenseManager.IsLicenseTokenEmptyOrAboutToExpire(cloudConfig.LicenseToken) ||
                        LecLicenseManager.FetchLicenseTokenStatus(cloudConfig) == LicenseTokenStatus.Expired)
                    {
                        _cloudApiManager.CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(cloudConfig);
                        Logging.LogSection(LogSection.LecBL, LogLevel.Debug, "" + LogSection.Job + LogSection.RefreshLicenseToken + "Refreshing license from server: " + cloudConfig.ScanningServerName);
                        // A blank stored token is reported as not valid, so the manager can tell a
                        // first request apart from a renewal.
                        bool existingLicenseValid = !string.IsNullOrWhiteSpace(cloudConfig.LicenseToken);
                        LecLicenseManager.RequestNewLicenseToken(cloudConfig, existingLicenseValid);
                    }
                }

                // A successful run clears the backoff, so the normal 20-minute interval applies
                // again.
                if (_refreshExpiredLicenseTokenJobIntervalAfter1Hour != null)
                {
                    // We reset these dates to retry every 20 minutes again.
                    _refreshExpiredLicenseTokenJobIntervalAfter1Hour = null;
                    _refreshExpiredLicenseTokenJobIntervalAfter2Hours = null;
                }
            }
            catch (Exception ex)
            {
                if (_refreshExpiredLicenseTokenJobIntervalAfter1Hour == null)
                {
                    // We intervals in hours to prevent too many tries to the service or that the service end up blocking requests.
                    // If we enter our first error: we record the date/time so we can try again 1 hour after the error date/time, then second try is 2 hours after the first error.
                    // NB: We retry evry 20 minutes by default of this job. 
                    // If there are new tries after the 3 hours, we set the interval of another 1 hour and repeat this process until the licenseToken creation is successfull again.
                    // Only then the normal intervals of 20 minutes are set. 
                    _refreshExpiredLicenseTokenJobIntervalAfter1Hour = _dateTimeService.GetDatabaseDateTime();
                    _refreshExpiredLicenseTokenJobIntervalAfter2Hours = _refreshExpiredLicenseTokenJobIntervalAfter1Hour.Value.AddHours(2);
                }

                // If this error happens inside the skip window, the window end moves forward one
                // hour.
                if (_refreshExpiredLicenseTokenJobIntervalAfter2Hours != null)
                {
                    if (_dateTimeService.GetDatabaseDateTime() > _refreshExpiredLicenseTokenJobIntervalAfter1Hour.Value.AddHours(1) && _dateTimeService.GetDatabaseDateTime() < _refreshExpiredLicenseTokenJobIntervalAfter2Hours)
                    {
                        _refreshExpiredLicenseTokenJobIntervalAfter2Hours = _refreshExpiredLicenseTokenJobIntervalAfter2Hours.Value.AddHours(1);
                    }
                }

                // If there is no connection from the location (Local Area Network ( LAN )) to the internet, a clearer message is used.
                string errorMessage = ex.GetType() == typeof(WebException)
                                          ? "There is no connection or location has no Internet access."
                                          : ex.GetInnermostExceptionMessage();

                // The full inner message is logged, while the shorter errorMessage is what gets
                // stored when the push is disabled.
                Logging.LogSection(LogSection.LecBL, LogLevel.Error, ex, ex.GetInnermostExceptionMessage());
                // Every failure clears the refreshed flag and disables the push, even when
                // cloudConfig was never loaded and is still null.
                LecLicenseManager.HasLicenseTokenBeenRefreshed = false;
                LecLicenseManager.DisablePushToCloud(cloudConfig, errorMessage);
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a LEC License Manager providing a implementation of the <see cref="ILecLicenseManager"/> interface.
        /// </summary>
        private readonly ILecLicenseManager LecLicenseManager;

        /// <summary>
        /// Represents a Cloud config repository providing a implementation of the <see cref="ICloudConfigurationRepository"/> interface.
        /// </summary>
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        /// <summary>
        /// Represents a Db context factory providing a implementation of the <see cref="IDbContextFactory"/> interface.
        /// </summary>
        private readonly IDbContextFactory _contextFactory;

        /// <summary>
        /// Represents a DateTime service providing a implementation of the <see cref="IDateTimeService"/> interface.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Represents the 1st interval (1 hour) in case of exceptions.
        /// </summary>
        private DateTime? _refreshExpiredLicenseTokenJobIntervalAfter1Hour;

        /// <summary>
        /// Represents the 2nd interval (2 hours) in case of exceptions.
        /// </summary>
        private DateTime? _refreshExpiredLicenseTokenJobIntervalAfter2Hours;

        /// <summary>
        /// Represents a scan configuration providing a implementation of the <see cref="IScanConfig"/> interface.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Represents a Cloud Api Manager providing a implementation of the <see cref="ICloudApiManager"/> interface.
        /// </summary>
        private readonly ICloudApiManager _cloudApiManager;

        /// <summary>
        /// Represents a Refresh License Token Manager.
        /// </summary>
        private readonly RefreshLicenseTokenManager _refreshLicenseTokenManager;

        #endregion
    }
}
