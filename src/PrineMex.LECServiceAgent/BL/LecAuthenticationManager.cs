using PrineMex.BL;
using PrineMex.BL.Helper;
using PrineMex.DL;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Authentication;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// Dealing with the Ralvorix Enterprise Cloud authentication needs using ralvorix credentials (aka: PrineMex.Utilities.Authentication).
    /// </summary>
    public partial class LecAuthenticationManager : ILecAuthenticationManager
    {
        #region Constructors

        /// <summary>
        /// Public constructor with injected dependencies.
        /// </summary>
        public LecAuthenticationManager(ICloudConfigurationRepository cloudConfigurationRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            IAuthenticationManager authenticationManager,
            IScanConfig scanConfig)
        {
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _authenticationManager = authenticationManager ?? throw new ArgumentNullException(nameof(authenticationManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Gets the M2M (AUTH0) access token.
        /// </summary>
        /// <param name="cloudConfig">The cloud configuration object.</param>
        public void ProcessM2MToken(CloudConfiguration cloudConfig)
        {
            if (cloudConfig != null)
            {
                // Fetch the Access Token from Auth.
                Logging.LogSection(LogSection.LecBL, LogLevel.Debug, LogSection.Token + @"ClientId=" + cloudConfig.ClientIdInternal + @".");

                // For each setting, a key present in the remote settings overrides the AwsSettings
                // default, even when its value is null.
                Dictionary<string, string> settings = _scanConfig.RemoteConfigurationCache.GetLecRemoteConfigSettingsByNames(new List<string>()
                {
                    Constants.DbSettingLecAuth0EndPoint,
                    Constants.DbSettingLecAuth0Audience
                });

                string auth0EndPoint = settings.ContainsKey(Constants.DbSettingLecAuth0EndPoint) ? settings[Constants.DbSettingLecAuth0EndPoint] : AwsSettings.Auth0EndPoint;
                string auth0Audience = settings.ContainsKey(Constants.DbSettingLecAuth0Audience) ? settings[Constants.DbSettingLecAuth0Audience] : AwsSettings.Auth0Audience;

                AuthResponse m2mToken = _authenticationManager.GetM2mToken(auth0EndPoint, cloudConfig.ClientId, cloudConfig.ClientSecret, auth0Audience);

                // The expiry is database time plus ExpiresIn seconds. For example, 10:00 and 3600
                // give 11:00.
                cloudConfig.AccessTokenValidUntil = _dateTimeService.GetDatabaseDateTime().AddSeconds(m2mToken.ExpiresIn);
                cloudConfig.AccessToken = m2mToken.AccessToken;

                Logging.LogSection(LogSection.LecBL, LogLevel.Debug, LogSection.Token + @"Acquired M2M token. Valid until: " + DateTimeService.DefaultLogFormat(cloudConfig.AccessTokenValidUntil.Value) + @" UTC.");

                // Only the token and expiry columns are written; the internal form of the access
                // token is the one stored.
                var dictionary = new Dictionary<string, object>()
                {
                    { CloudConfiguration.DatabaseFields.AccessToken, cloudConfig.AccessTokenInternal },
                    { CloudConfiguration.DatabaseFields.AccessTokenValidUntil, cloudConfig.AccessTokenValidUntil }
                };

                using (var context = _dbContextFactory.Create())
                {
                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, dictionary, context);
                }

                Logging.LogSection(LogSection.LecBL, LogLevel.Debug, LogSection.Token + @"Updated client token and token expiration dates in database.");
            }
            else
            {
                Logging.Warn("" + LogSection.LecBL + LogSection.Token + @"Cloud config object is null. Ignoring " + Constants.CloudAbbreviation + @" M2M token fetching process.");
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a cloud configuration repository providing a implementation of the <see cref="ICloudConfigurationRepository"/> interface.
        /// </summary>
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        /// <summary>
        /// Represents a Db context factory providing a implementation of the <see cref="IDbContextFactory"/> interface.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Represents a DateTime service providing a implementation of the <see cref="IDateTimeService"/> interface.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Represents a authentication manager (Auth0) providing a implementation of the <see cref="IAuthenticationManager"/> interface.
        /// </summary>
        private readonly IAuthenticationManager _authenticationManager;

        /// <summary>
        /// Represents a scan configuration providing a implementation of the <see cref="IScanConfig"/> interface.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        #endregion
    }
}
