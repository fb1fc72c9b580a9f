/*
 * Produces the asset recognition configuration for an environment, a stored record that carries a
 * JWT license token, and records whether the server had internet access.
 * GetRecognitionConfiguration first checks the license and this server's settings, then wraps the
 * caller's context in a ContextManager for the rest of the call. The stored record is reused while
 * its token is present and its expiry lies in the future; an expired record is deleted. When no
 * record is usable, a fresh token is requested from the license token manager and saved. All reads
 * and writes go through the recognition configuration repository, and each write saves at once.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.Configuration;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;
using PrineMex.ISA;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using System;
using System.Threading.Tasks;

namespace PrineMex.BL.Configuration
{
    /// <summary>
    /// Callers receive null, never an exception, when recognition is not available or no token can
    /// be obtained; only unexpected failures in GetRecognitionConfiguration are thrown.
    /// </summary>
    public class RecognitionConfigurationManager : IRecognitionConfigurationManager
    {
        private readonly IRecognitionConfigurationRepository _recognitionConfigurationRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly ICreateLicenseTokenManager _createLicenseTokenManager;
        /// <summary>
        /// Supplies the license cache and this server's settings, which are read fresh on each
        /// GetRecognitionConfiguration call rather than copied at construction.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        public RecognitionConfigurationManager(
            IRecognitionConfigurationRepository recognitionConfigurationRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeservice,
            ICreateLicenseTokenManager createLicenseTokenManager,
            IScanConfig scanConfig)
        {
            _recognitionConfigurationRepository = recognitionConfigurationRepository ?? throw new ArgumentNullException(nameof(recognitionConfigurationRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeservice ?? throw new ArgumentNullException(nameof(dateTimeservice));
            _createLicenseTokenManager = createLicenseTokenManager ?? throw new ArgumentNullException(nameof(createLicenseTokenManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public async Task<RecognitionConfiguration> GetRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            try
            {
                // Both checks run before any database work, so a server without licensed features
                // or with recognition switched off never opens a context or requests a token.
                if (!_scanConfig.LicenseCache.License.HasAccessToFeatures())
                {
                    Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "No active features in the license");
                    return null;
                }

                if (!_scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition)
                {
                    Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "Asset Recognition disabled on the server");
                    return null;
                }

                // The await sits inside the using block, so the context stays open until the fetch
                // and save have finished; returning the task without awaiting would dispose it
                // while the work was still running.
                using (ContextManager contextManager = new ContextManager(_dbContextFactory, context, null, sourceLineNumber: 49, memberName: "RecognitionConfigurationManager.GetRecognitionConfiguration"))
                {
                    return await GetOrFetchConfiguration(environment, contextManager).ConfigureAwait(continueOnCapturedContext: false);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged under the recognition section and rethrown with its
                // original stack trace, so callers still see the exception.
                Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Error, ex, "GetRecognitionConfiguration");
                throw;
            }
        }

        /// <summary>
        /// Public removal path: wraps the given context the same way as GetRecognitionConfiguration
        /// before deleting and saving, and logs nothing.
        /// </summary>
        public void RemoveRecognitionConfiguration(RecognitionConfiguration config, IDbContext context)
        {
            using ContextManager manager = new ContextManager(_dbContextFactory, context, null, sourceLineNumber: 65, memberName: "RecognitionConfigurationManager.RemoveRecognitionConfiguration", sourceFilePath: "RemoveRecognitionConfiguration");
            _recognitionConfigurationRepository.RemoveAndSave(config, manager.Context);
        }

        /// <summary>
        /// Database first, network second: a usable stored record short-circuits the token request.
        /// </summary>
        private async Task<RecognitionConfiguration> GetOrFetchConfiguration(ConfigurationEnvironment environment, ContextManager contextManager)
        {
            RecognitionConfiguration recognitionConfiguration = ValidateRecognitionConfiguration(environment, contextManager.Context);
            if (recognitionConfiguration == null)
            {
                recognitionConfiguration = await FetchApiConfiguration(environment, contextManager.Context).ConfigureAwait(continueOnCapturedContext: false);
            }

            return recognitionConfiguration;
        }

        /// <summary>
        /// Returns the stored record only when it has a token whose expiry is still ahead;
        /// otherwise returns null, deleting the row only in the expired case.
        /// </summary>
        private RecognitionConfiguration ValidateRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            RecognitionConfiguration configuration = _recognitionConfigurationRepository.GetConfiguration(environment, context);
            if (configuration == null)
            {
                Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "No configuration in the db");
            }
            else if (string.IsNullOrEmpty(configuration.Token))
            {
                // A row without a token is kept, not deleted; FetchApiConfiguration later finds it
                // again and fills in the new token on the same row.
                Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "No token in the db");
                configuration = null;
            }
            else
            {
                // Parses the token without checking its signature; a string that is not a JWT
                // makes this constructor throw, which reaches the catch in
                // GetRecognitionConfiguration.
                System.IdentityModel.Tokens.Jwt.JwtSecurityToken jwtSecurityToken = new System.IdentityModel.Tokens.Jwt.JwtSecurityToken(configuration.Token);
                // Expiry equal to the current UTC time already counts as expired, e.g. ValidTo
                // 10:00:00 and now 10:00:00 takes this branch.
                if (jwtSecurityToken.ValidTo <= _dateTimeService.GetUtcDateTime())
                {
                    Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "Token is too old");
                    // The expired row is deleted before the refetch, so FetchApiConfiguration will
                    // build a new record instead of updating this one.
                    RemoveConfiguration(configuration, context);
                    configuration = null;
                }
            }

            return configuration;
        }

        private void RemoveConfiguration(RecognitionConfiguration recognitionConfiguration, IDbContext context)
        {
            _recognitionConfigurationRepository.RemoveAndSave(recognitionConfiguration, context);
            Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "Deleted configuration from the db");
        }

        /// <summary>
        /// Requests a new asset recognition token and stores it, returning the saved record, or
        /// null without touching the database when no token came back.
        /// </summary>
        private async Task<RecognitionConfiguration> FetchApiConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            CreateLicenseTokenResponse createLicenseTokenResponse = await _createLicenseTokenManager.FetchNewToken(environment, context, TokenType.AssetRecognition).ConfigureAwait(continueOnCapturedContext: false);
            if (createLicenseTokenResponse == null || string.IsNullOrEmpty(createLicenseTokenResponse.Token))
            {
                return null;
            }

            // Reads the row again so that an existing token-less row, such as one written by
            // SaveHasNoInternetAccess, is updated rather than duplicated.
            RecognitionConfiguration recognitionConfiguration = _recognitionConfigurationRepository.GetConfiguration(environment, context) ?? new RecognitionConfiguration();
            recognitionConfiguration.Token = createLicenseTokenResponse.Token;
            recognitionConfiguration.Environment = environment;
            // LastChanged uses the UTC clock while LastInternetAccessCheck uses the database
            // clock, matching the other save methods below.
            recognitionConfiguration.LastChanged = _dateTimeService.GetUtcDateTime();
            // A token just arrived from the API, which proves the server reached the internet.
            recognitionConfiguration.HasInternetAccess = true;
            recognitionConfiguration.LastInternetAccessCheck = _dateTimeService.GetDatabaseDateTime();
            RecognitionConfiguration savedConfiguration = _recognitionConfigurationRepository.AddOrUpdateAndSave(recognitionConfiguration, context);
            Logging.LogSection(LogSection.RecognitionConfiguration, LogLevel.Debug, "Saved configuration to the db");
            return savedConfiguration;
        }

        /// <summary>
        /// Marks an already loaded record as online and saves it through UpdateAndSave, unlike the
        /// offline variants, which go through AddOrUpdateAndSave.
        /// </summary>
        public void SaveHasInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context)
        {
            recognitionConfiguration.HasInternetAccess = true;
            recognitionConfiguration.LastInternetAccessCheck = _dateTimeService.GetDatabaseDateTime();
            _recognitionConfigurationRepository.UpdateAndSave(recognitionConfiguration, context);
        }

        /// <summary>
        /// Records a failed internet check for an environment even when no row exists yet.
        /// </summary>
        public void SaveHasNoInternetAccess(ConfigurationEnvironment environment, IDbContext context)
        {
            RecognitionConfiguration configuration = _recognitionConfigurationRepository.GetConfiguration(environment, context);
            if (configuration == null)
            {
                // The placeholder row has an empty token, so ValidateRecognitionConfiguration
                // treats it as having no token and a later fetch fills it in.
                configuration = new RecognitionConfiguration
                {
                    Token = string.Empty,
                    Environment = environment,
                    LastChanged = _dateTimeService.GetUtcDateTime()
                };
            }

            SaveHasNoInternetAccess(configuration, context);
        }

        /// <summary>
        /// Sets the offline flag and check time, then inserts or updates the row depending on
        /// whether it is already stored.
        /// </summary>
        public void SaveHasNoInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context)
        {
            recognitionConfiguration.HasInternetAccess = false;
            recognitionConfiguration.LastInternetAccessCheck = _dateTimeService.GetDatabaseDateTime();
            _recognitionConfigurationRepository.AddOrUpdateAndSave(recognitionConfiguration, context);
        }
    }
}
