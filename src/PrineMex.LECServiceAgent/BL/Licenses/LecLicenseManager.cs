/*
 * Checks the cloud license token and switches cloud pushing on or off from the result. Each change
 * is saved as a batch of named CloudConfiguration properties, and then ChangeManagerState is
 * raised. FetchLicenseTokenStatus first requests a token if none is stored, gets the public key
 * from the license checker through a one-hour cache, checks the token, and maps each validation
 * failure to a LicenseTokenStatus plus a DisablePushToCloud call. RequestNewLicenseToken gets a
 * token from the enterprise service and either stores it with push enabled or disables push with
 * the returned error. The secret cache and the refreshed flag are instance state shared by all
 * calls on one instance.
 */
using Amazon.SecretsManager.Model;
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net;

namespace PrineMex.LECServiceAgent.BL.Licenses
{
    public class LecLicenseManager : ILecLicenseManager
    {
        /// <summary>
        /// Backing delegate for the ChangeManagerState event. Enable, disable, token update and
        /// successful request each invoke it after their database write, and IsEnabled carries the
        /// new push state to subscribers.
        /// </summary>
        private EventHandler<ChangeManagerStateEventArgs> _changeManagerState;

        /// <summary>
        /// RequestNewLicenseToken sets this to true only after a new token has been stored, and
        /// sets it to false on each failed request. The public setter lets callers clear it
        /// themselves.
        /// </summary>
        private bool _hasLicenseTokenBeenRefreshed;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;
        private readonly ILecLicenseChecker _lecLicenseChecker;
        /// <summary>
        /// Cached secret response that holds the public key. Together with _lastFetched it limits
        /// secret lookups to one per hour of database time. It is null until the first validation.
        /// </summary>
        private GetSecretValueResponse _secretValue;
        private DateTime _lastFetched;

        public LecLicenseManager(ICloudConfigurationRepository cloudConfigurationRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService,
            IEnterpriseServiceAgent enterpriseServiceAgent, ILecLicenseChecker lecLicenseChecker)
        {
            // Each missing dependency throws ArgumentNullException here, so the other methods use
            // these fields without null checks.
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            _lecLicenseChecker = lecLicenseChecker ?? throw new ArgumentNullException(nameof(lecLicenseChecker));
        }

        public event EventHandler<ChangeManagerStateEventArgs> ChangeManagerState
        {
            add => _changeManagerState += value;
            remove => _changeManagerState -= value;
        }

        public bool HasLicenseTokenBeenRefreshed
        {
            get => _hasLicenseTokenBeenRefreshed;
            set => _hasLicenseTokenBeenRefreshed = value;
        }

        /// <summary>
        /// Returns the validity status of the license token
        /// </summary>
        public LicenseTokenStatus FetchLicenseTokenStatus(CloudConfiguration cloudConfiguration)
        {
            // An empty token triggers a request first, but validation still runs afterwards. It
            // checks whatever token the request stored, or the still-empty value if the request
            // failed.
            if (string.IsNullOrEmpty(cloudConfiguration.LicenseToken))
            {
                Logging.Warn("License token from cloud was empty, request a new one");
                RequestNewLicenseToken(cloudConfiguration);
            }

            try
            {
                // The key is fetched again when nothing is cached or more than one hour of
                // database time has passed. For example, if it was fetched at 10:00, a call at
                // 10:59 reuses it, and a call at 11:30 (1.5 hours later) fetches it again.
                if (_secretValue == null || (_dateTimeService.GetDatabaseDateTime() - _lastFetched).TotalHours > 1)
                {
                    _secretValue = _lecLicenseChecker.GetSecretValue();
                    _lastFetched = _dateTimeService.GetDatabaseDateTime();
                }

                string publicKey;
                // A secret with no string value leaves no key to check against. Push is disabled
                // as a license error and NoPublicKey is returned without trying to validate the
                // token.
                if (_secretValue.SecretString != null)
                {
                    publicKey = _secretValue.SecretString;
                }
                else
                {
                    Logging.Warn("Secret not found or public key was empty");
                    DisablePushToCloud(cloudConfiguration, LecServiceAgentLogMessages.LicenseTokenInvalid, true);
                    return LicenseTokenStatus.NoPublicKey;
                }

                return IsValid(cloudConfiguration, publicKey) ? LicenseTokenStatus.Valid : LicenseTokenStatus.Invalid;
            }
            catch (SecurityTokenExpiredException ex)
            {
                // Each token exception disables push with its own ConnectionTest text and returns
                // its own status. The license-error flag is true, so the configuration is marked
                // LicenseTokenIncorrect.
                Logging.Error("Validating license token failed due to having expired!",
                    ex.GetInnermostException());
                DisablePushToCloud(cloudConfiguration, LecServiceAgentLogMessages.LicenseTokenExpired, true);
                return LicenseTokenStatus.Expired;
            }
            catch (SecurityTokenInvalidSignatureException ex)
            {
                Logging.Error("Validating license token failed due to an invalid signature",
                    ex.GetInnermostException());
                DisablePushToCloud(cloudConfiguration, LecServiceAgentLogMessages.LicenseTokenSignatureInvalid, true);
                return LicenseTokenStatus.Invalid;
            }
            catch (SecurityTokenInvalidInstallationException ex)
            {
                Logging.Error("Validating license token failed due to an invalid installation key",
                    ex.GetInnermostException());
                // This exception comes from IsValid, and its message, which asks for a reinstall,
                // becomes the stored ConnectionTest text.
                DisablePushToCloud(cloudConfiguration, ex.Message, true);
                return LicenseTokenStatus.InvalidForInstallation;
            }
            catch (WebException)
            {
                // Connection failures are rethrown instead of disabling push, so a network outage
                // does not mark the license as incorrect.
                throw;
            }
            catch (Exception ex)
            {
                // Wrapped exceptions are unwrapped, and only an innermost exception whose exact
                // type is WebException is rethrown. Subclasses do not match the type check, so
                // they fall through to the path that disables push and returns Error.
                var exception = ex.GetInnermostException();

                if (exception.GetType() == typeof(WebException))
                {
                    throw exception;
                }

                Logging.Error("Validating license token failed because of an error.",
                    ex.GetInnermostException());
                DisablePushToCloud(cloudConfiguration, "Validating license token failed because of an error.", true);
                return LicenseTokenStatus.Error;
            }
        }

        /// <summary>
        /// Returns false only when the checker rejects the token with this key. Once the checker
        /// accepts it, the token must carry an InstallKey claim equal to the configuration's
        /// InstallKey. Otherwise it throws SecurityTokenInvalidInstallationException, which
        /// FetchLicenseTokenStatus turns into InvalidForInstallation.
        /// </summary>
        private bool IsValid(CloudConfiguration cloudConfiguration, string publicKey)
        {
            if (!_lecLicenseChecker.IsLicenseTokenValid(cloudConfiguration.LicenseToken, publicKey))
            {
                return false;
            }

            var payload = GetJwtPayload(cloudConfiguration.LicenseToken);

            if (payload.TryGetValue("InstallKey", out var installationKeyInToken))
            {
                // The claim value is compared with InstallKey.ToString() using ordinal string
                // equality. The claim must match that exact text, including case.
                if (cloudConfiguration.InstallKey.ToString().Equals(installationKeyInToken))
                {
                    return true;
                }
                throw new SecurityTokenInvalidInstallationException("Security token was generated for a different installation. Please remove this installation and install a new one with a new installation key.");
            }

            throw new SecurityTokenInvalidInstallationException("Security token was not generated for any current installation. Please remove this installation and install a new one with a new installation key.");
        }

        /// <summary>
        /// Returns true for a blank token or when reading the token throws. Otherwise it returns
        /// true once database time is within one hour of the token's ValidTo. For example, with
        /// ValidTo at 12:00, the result is false at 10:59 and true from 11:00 on.
        /// </summary>
        public bool IsLicenseTokenEmptyOrAboutToExpire(string token)
        {
            if (string.IsNullOrWhiteSpace(token))
            {
                Logging.Info("[LicenseCheck][IsLicenseTokenEmptyOrAboutToExpire] Token empty");
                return true;
            }

            try
            {
                var jwtPayload = GetJwtPayload(token);
                var currentTime = _dateTimeService.GetDatabaseDateTime();
                return currentTime >= jwtPayload?.ValidTo.AddHours(-1);
            }
            catch (Exception ex)
            {
                Logging.Error("Validation for expiry date of license token went wrong", ex.GetInnermostException());
            }

            return true;
        }

        /// <summary>
        /// Parses the token only to read its claims, without checking its signature. A malformed
        /// token is logged and gives null instead of an exception.
        /// </summary>
        private static JwtPayload GetJwtPayload(string token)
        {
            try
            {
                var securityTokenInString = new JwtSecurityToken(token);
                return securityTokenInString.Payload;
            }
            catch (Exception ex)
            {
                Logging.Error("Failed to parse token", ex.GetInnermostException());
            }
            return null;
        }

        /// <summary>
        /// Disables push settings when license token expires / is invalid
        /// </summary>
        public void DisablePushToCloud(CloudConfiguration cloudConfig, string message, bool licenseTokenError = false, RefreshTokenStatus? refreshTokenStatus = null)
        {
            // A null configuration makes this a no-op: nothing is written and no event is raised.
            if (cloudConfig == null)
            {
                return;
            }

            // With licenseTokenError set, the status is LicenseTokenIncorrect; without it, the
            // status is ConfigurationBroken for a general failure.
            var status = licenseTokenError
                ? CloudConfigurationStatus.LicenseTokenIncorrect
                : CloudConfigurationStatus.ConfigurationBroken;
            // Keys come from nameof, so renaming a CloudConfiguration property keeps these updates
            // matched to it. The message goes into ConnectionTest, and LastSyncDateTime records
            // when push was switched off.
            var properties = new Dictionary<string, object>
            {
                { nameof(cloudConfig.PushAssets), false },
                { nameof(cloudConfig.PushSoftware), false },
                { nameof(cloudConfig.Status), status },
                { nameof(cloudConfig.LastSyncDateTime), _dateTimeService.GetDatabaseDateTime() },
                { nameof(CloudConfiguration.ConnectionTest), message }
            };

            // RefreshTokenStatus is written only when a value is passed in. Plain validation
            // failures leave the stored refresh status as it was.
            if (refreshTokenStatus.HasValue)
            {
                properties.Add(nameof(CloudConfiguration.RefreshTokenStatus), refreshTokenStatus.Value);
            }

            // Each update uses its own context, created and disposed here. The event fires only
            // after the repository call returns, so an update that throws raises no event.
            using (var context = _dbContextFactory.Create(memberName: nameof(DisablePushToCloud)))
            {
                _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, properties, context);
            }

            _changeManagerState?.Invoke(this, new ChangeManagerStateEventArgs { IsEnabled = false });
        }

        /// <summary>
        /// Works like DisablePushToCloud in reverse. It turns both push flags on, marks the
        /// configuration Active with the valid-token message, and raises the event with IsEnabled
        /// true. A null configuration does nothing.
        /// </summary>
        public void EnablePushToCloud(CloudConfiguration cloudConfig)
        {
            if (cloudConfig == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>
            {
                { nameof(cloudConfig.PushAssets), true },
                { nameof(cloudConfig.PushSoftware), true },
                { nameof(cloudConfig.Status), CloudConfigurationStatus.Active },
                { nameof(cloudConfig.LastSyncDateTime), _dateTimeService.GetDatabaseDateTime() },
                { nameof(CloudConfiguration.ConnectionTest), LecServiceAgentLogMessages.LicenseTokenValid }
            };

            using (var context = _dbContextFactory.Create(memberName: nameof(cloudConfig.PushAssets)))
            {
                _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, properties, context);
            }

            _changeManagerState?.Invoke(this, new ChangeManagerStateEventArgs { IsEnabled = true });
        }

        public void UpdateLicenseToken(CloudConfiguration cloudConfig, string token)
        {
            // The token is assigned first, so LicenseTokenInternal is read into the batch after
            // the assignment. Unlike the enable and disable methods, this method does not guard
            // against a null cloudConfig.
            cloudConfig.LicenseToken = token;
            var properties = new Dictionary<string, object>
            {
                { nameof(cloudConfig.LicenseTokenInternal), cloudConfig.LicenseTokenInternal },
                { nameof(cloudConfig.PushAssets), true },
                { nameof(cloudConfig.PushSoftware), true },
                { nameof(cloudConfig.Status), CloudConfigurationStatus.Active },
                { nameof(cloudConfig.LastSyncDateTime), _dateTimeService.GetDatabaseDateTime() },
                { nameof(CloudConfiguration.ConnectionTest), LecServiceAgentLogMessages.LicenseTokenValid }
            };

            using (var context = _dbContextFactory.Create(memberName: nameof(UpdateLicenseToken)))
            {
                _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, properties, context);
            }

            _changeManagerState?.Invoke(this, new ChangeManagerStateEventArgs { IsEnabled = true });
        }

        /// <summary>
        /// This method will reach out to Enterprise and retrieve and update new Token.
        /// If failure, gets written to connectionTest
        /// </summary>
        public void RequestNewLicenseToken(CloudConfiguration cloudConfig, bool isRefresh = false)
        {
            // No exception leaves this method. Each failure sets HasLicenseTokenBeenRefreshed to
            // false and disables push as a license error. When isRefresh is true, the failure also
            // records RefreshTokenStatus as RequestError or CouldntConnect.
            try
            {
                //Request new LicenseToken
                Logging.LogSection(LogSection.TokenRequest, LogLevel.Informative, "Requesting new license token");
                // The client is disposed when the request finishes, whether it succeeded or
                // failed.
                using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                {
                    LecLicenseToken returnedToken = _enterpriseServiceAgent.GetLicenseToken(client, cloudConfig, isRefresh);
                    // RequestResult decides success. When it is false, the token on cloudConfig is
                    // left unchanged.
                    if (returnedToken.RequestResult)
                    {
                        cloudConfig.LicenseToken = returnedToken.Token;
                        Logging.LogSection(LogSection.TokenRequest, LogLevel.Informative, "Successfully retrieved a new token");

                        var properties = new Dictionary<string, object>
                        {
                            { nameof(cloudConfig.PushAssets), true },
                            { nameof(cloudConfig.PushSoftware), true },
                            { nameof(cloudConfig.Status), CloudConfigurationStatus.Active },
                            { nameof(cloudConfig.LastSyncDateTime), _dateTimeService.GetDatabaseDateTime() },
                            { nameof(CloudConfiguration.ConnectionTest), LecServiceAgentLogMessages.LicenseTokenValid },
                            { nameof(cloudConfig.LicenseTokenInternal), cloudConfig.LicenseTokenInternal }
                        };
                        // A successful refresh also sets RefreshTokenStatus back to Ok. A
                        // first-time request leaves that status untouched.
                        if (isRefresh)
                        {
                            properties.Add(nameof(CloudConfiguration.RefreshTokenStatus), RefreshTokenStatus.Ok);
                        }

                        using (var context = _dbContextFactory.Create(memberName: nameof(RequestNewLicenseToken)))
                        {
                            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, properties, context);
                        }
                        // Set only after the write returns. If the write throws, the catch below
                        // sets the flag to false and disables push.
                        HasLicenseTokenBeenRefreshed = true;
                        _changeManagerState?.Invoke(this, new ChangeManagerStateEventArgs { IsEnabled = true });
                    }
                    else
                    {
                        HasLicenseTokenBeenRefreshed = false;
                        var errorMessage = string.Format(LecServiceAgentLogMessages.LicenseTokenRequestFailed, LecServiceAgentLogMessages.ErrorMessage, isRefresh);
                        // ConnectionTest gets the service's error messages joined by newlines when
                        // there are any, and the generic invalid-token text when there are none.
                        // The log line below falls back to the formatted request-failed message
                        // instead.
                        DisablePushToCloud(cloudConfig, returnedToken.ErrorMessages.IsNotNullOrEmptyOrWhitespace() ? string.Join("\n", returnedToken.ErrorMessages) : LecServiceAgentLogMessages.InvalidLicenseToken, true, isRefresh ? (RefreshTokenStatus?)RefreshTokenStatus.RequestError : null);
                        Logging.LogSection(LogSection.TokenRequest, LogLevel.Informative, returnedToken.ErrorMessages.IsNotNullOrEmptyOrWhitespace() ? string.Join("\n", returnedToken.ErrorMessages) : errorMessage);
                    }
                }
            }
            catch (Exception e)
            {
                // The type check on the innermost exception is exact. A WebException means the
                // enterprise service could not be reached and is recorded as CouldntConnect on
                // refresh. Any other exception counts as a request error.
                if (e.GetInnermostException().GetType() == typeof(WebException))
                {
                    var errorMessage = LecServiceAgentLogMessages.RequestNewLicenseTokenCouldntConnectToEnterprise;
                    Logging.LogSection(LogSection.TokenRequest, LogLevel.Error, e, errorMessage);
                    HasLicenseTokenBeenRefreshed = false;
                    DisablePushToCloud(cloudConfig, errorMessage, true, isRefresh ? (RefreshTokenStatus?)RefreshTokenStatus.CouldntConnect : null);
                }
                else
                {
                    var errorMessage = string.Format(LecServiceAgentLogMessages.LicenseTokenRequestFailed, LecServiceAgentLogMessages.ErrorMessage, isRefresh);
                    Logging.LogSection(LogSection.TokenRequest, LogLevel.Error, e, errorMessage);
                    HasLicenseTokenBeenRefreshed = false;
                    DisablePushToCloud(cloudConfig, errorMessage, true, isRefresh ? (RefreshTokenStatus?)RefreshTokenStatus.RequestError : null);
                }
            }
        }
    }
}
