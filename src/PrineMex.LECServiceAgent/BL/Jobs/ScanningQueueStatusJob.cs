using PrineMex.BL;
using PrineMex.DL;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Handles the Location queue status.
    /// </summary>
    public class ScanningQueueStatusJob : LecJob
    {
        #region Constructors

        /// <summary>
        /// Public constructor with injected dependencies.
        /// </summary>
        public ScanningQueueStatusJob(IScanningQueueStatusManager scanningQueueStatusManager,
            ICloudConfigurationRepository cloudConfigurationRepository,
            ILecLicenseManager lecLicenseManager,
            IScanConfig scanConfig)
            : base(TimeSpan.FromSeconds(30))
        {
            _scanningQueueStatusManager = scanningQueueStatusManager ?? throw new ArgumentNullException(nameof(scanningQueueStatusManager));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _lecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        #endregion

        #region Base (Abstract) Class Members

        /// <summary>
        /// Handles the Location queue status.
        /// </summary>
        public override void ExecuteJob()
        {
            CloudConfiguration cloudConfig = null;

            try
            {
                if (!_scanningQueueStatusManager.IsEnabled)
                {
                    _scanningQueueStatusManager.IsJobExecuted = false;
                    return;
                }
                
                _scanningQueueStatusManager.IsJobExecuted = true;

                cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(serverName: _scanConfig.ThisServer);
                // Only a configuration that may sync and has a Valid license token gets its status
                // sent.
                if (cloudConfig == null || !cloudConfig.CanSyncToCloud || _lecLicenseManager.FetchLicenseTokenStatus(cloudConfig) != LECServiceAgent.Domain.Enums.LicenseTokenStatus.Valid)
                {
                    return;
                }

                _scanningQueueStatusManager.SendScanningQueueStatusToLec(cloudConfig);
            }
            catch (Exception ex)
            {
                // As in the asset push job, cloudConfig can still be null if it failed before
                // loading.
                using (var context = new DatabaseContext())
                {
                    _cloudConfigurationRepository.SetCloudConfigurationSyncingWithErrors(cloudConfig, Constants.UnableToSyncWithCloudPlatformMessage, context);
                }

                Logging.LogSection(LogSection.LecBL, LogLevel.Error, ex.GetInnermostExceptionMessage());
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a Lec Scanning Queue Status Manager providing a implementation of the <see cref="IScanningQueueStatusManager"/> interface.
        /// </summary>
        private readonly IScanningQueueStatusManager _scanningQueueStatusManager;

        /// <summary>
        /// Represents a Cloud configuration repository providing a implementation of the <see cref="ICloudConfigurationRepository"/> interface.
        /// </summary>
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        /// <summary>
        /// Represents a LEC License Manager providing a implementation of the <see cref="ILecLicenseManager"/> interface.
        /// </summary>
        private readonly ILecLicenseManager _lecLicenseManager;

        /// <summary>
        /// Represents a scan configuration providing a implementation of the <see cref="IScanConfig"/> interface.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        #endregion
    }
}
