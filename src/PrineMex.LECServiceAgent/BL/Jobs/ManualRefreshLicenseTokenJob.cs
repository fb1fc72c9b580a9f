using PrineMex.BL;
using PrineMex.DL;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using System;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Handles to refresh the license token for an location.
    /// </summary>
    public class ManualRefreshLicenseTokenJob : LecJob
    {
        #region Constructors 

        /// <summary>
        /// Public constructor with injected dependencies.
        /// </summary>
        public ManualRefreshLicenseTokenJob(ILecLicenseManager lecLicenseManager, 
            ICloudConfigurationRepository cloudConfigurationRepository, 
            IDbContextFactory contextFactory,
            IScanConfig scanConfig)
            : base(TimeSpan.FromSeconds(5))
        {
            _lecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        #endregion

        #region Base (Abstract) Class Members

        /// <summary>
        ///  Handles to refresh the license token for an location.
        /// </summary>
        public override void ExecuteJob()
        {
            CloudConfiguration cloudConfig;

            // The context is disposed before the license request, so RequestNewLicenseToken works
            // on a detached configuration object.
            using (EntityFramework.Toolkit.IDbContext context = _contextFactory.Create())
            {
                cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(context, _scanConfig.ThisServer);
            }

            // Only an explicit RefreshRequested status triggers the request, so polling every 5
            // seconds does nothing until a refresh is asked for.
            if (cloudConfig != null && cloudConfig.RefreshLicenseTokenStatus == RefreshTokenStatus.RefreshRequested)
            {
                // The second argument is always true here, unlike the expired-token job, which
                // passes whether a license token is already stored.
                _lecLicenseManager.RequestNewLicenseToken(cloudConfig, true);
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a LEC License Manager providing a implementation of the <see cref="ILecLicenseManager"/> interface.
        /// </summary>
        private readonly ILecLicenseManager _lecLicenseManager;

        /// <summary>
        /// Represents a Cloud config repository providing a implementation of the <see cref="ICloudConfigurationRepository"/> interface.
        /// </summary>
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        /// <summary>
        /// Represents a Db context factory providing a implementation of the <see cref="IDbContextFactory"/> interface.
        /// </summary>
        private readonly IDbContextFactory _contextFactory;

        /// <summary>
        /// Represents a scan configuration providing a implementation of the <see cref="IScanConfig"/> interface.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        #endregion
    }
}
